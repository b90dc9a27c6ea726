/*
 * Represents a parsed SQL FOREIGN KEY table constraint as a syntax node with eight ordered
 * children: the FOREIGN and KEY keywords, parentheses around the referencing column list, an
 * optional comma with an optional period specification, and the REFERENCES clause. Internal
 * constructors check the required children before storing them. Protected ones assign directly and
 * serve error nodes, subclasses and deserialization. GetSlot, the Serializer's write and read,
 * Replace and Copy all keep one child order, so any change to the member list must be made in
 * every one of them. Builder lets callers change the column list, comma, period specification and
 * REFERENCES clause, then produces a new node by copying its origin or by emitting a fresh one.
 */
#nullable enable

using Miberia.Assessment.AssessmentMode.Attributes;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST;

[Category("DDL Content", true)]
[GrammarElement("FOREIGN KEY COLUMN", true)]
public class SqlReferentialConstraintDefinition : SqlTableConstraint, IScriptLineageRelation
{
    /// <summary>
    /// Required children are declared non-null with null! because the error-node constructors leave
    /// them unset; only Comma and ReferencingPeriodSpecification may legitimately be empty.
    /// </summary>
    public readonly SqlKeyword Foreign = null!;
    public readonly SqlKeyword Key = null!;
    public readonly SqlPunctuator Lpar = null!;
    public readonly SqlNameList ReferencingColumnList = null!;
    public readonly Option<SqlPunctuator> Comma;
    public readonly Option<SqlReferencePeriodSpecification> ReferencingPeriodSpecification;
    public readonly SqlPunctuator Rpar = null!;
    public readonly SqlReferencesSpecification ReferencesSpecification = null!;

    public const string NodeName = "ReferentialConstraintDefinition";

    private static NodeFactory? factory;

    /// <summary>
    /// Fixed constant reported by Serializer.Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723486492516L;

    public RelationKind RelationKind => RelationKind.ForeignKey;

    /// <summary>
    /// Reports ForeignKey with the full names of the referencing columns. Select is deferred, so
    /// the names are read each time the sequence is enumerated. For FOREIGN KEY (a, b) REFERENCES
    /// t(x, y) the columns are the full names of a and b, not x and y.
    /// </summary>
    public override (SqlConstraintType Kind, IEnumerable<string> Columns) GetConstraintInfo()
        => new(SqlConstraintType.ForeignKey, ReferencingColumnList.Names.Select(name => name.GetName(NameFormat.Fullname)));

    /// <summary>
    /// Validation runs inside the this(...) argument list, so it finishes before any base
    /// constructor runs. MemberValidation either returns true, which makes the conditional always
    /// pass foreign through, or throws. The trailing 0 selects the unchecked protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlReferentialConstraintDefinition(SqlKeyword foreign, SqlKeyword key, SqlPunctuator lpar, SqlNameList referencingColumnList, Option<SqlPunctuator> comma, Option<SqlReferencePeriodSpecification> referencingPeriodSpecification, SqlPunctuator rpar, SqlReferencesSpecification referencesSpecification)
        : this(MemberValidation(foreign, key, lpar, referencingColumnList, rpar, referencesSpecification) ? foreign : null!, key, lpar, referencingColumnList, comma, referencingPeriodSpecification, rpar, referencesSpecification, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword foreign, SqlKeyword key, SqlPunctuator lpar, SqlNameList referencingColumnList, SqlPunctuator rpar, SqlReferencesSpecification referencesSpecification)
    {
        // Checks the required members in declaration order and reports only the first null one.
        // For example, with both Key and Rpar null, the exception names Key. Comma and
        // ReferencingPeriodSpecification are Option values and are not checked.
        string? missing = foreign is null ? "Foreign"
            : key is null ? "Key"
            : lpar is null ? "Lpar"
            : referencingColumnList is null ? "ReferencingColumnList"
            : rpar is null ? "Rpar"
            : referencesSpecification is null ? "ReferencesSpecification"
            : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "SqlReferentialConstraintDefinition must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores the children without checking them. The __filler argument is never read; it only
    /// tells this overload apart from the validating internal one, which has the same leading
    /// parameters. The Serializer's CreateObject builds nodes through this constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlReferentialConstraintDefinition(SqlKeyword foreign, SqlKeyword key, SqlPunctuator lpar, SqlNameList referencingColumnList, Option<SqlPunctuator> comma, Option<SqlReferencePeriodSpecification> referencingPeriodSpecification, SqlPunctuator rpar, SqlReferencesSpecification referencesSpecification, int __filler)
        : base(0)
    {
        Foreign = foreign;
        Key = key;
        Lpar = lpar;
        ReferencingColumnList = referencingColumnList;
        Comma = comma;
        ReferencingPeriodSpecification = referencingPeriodSpecification;
        Rpar = rpar;
        ReferencesSpecification = referencesSpecification;
    }

    /// <summary>
    /// Same validate-first pattern as the other internal constructor, but the given location is
    /// passed on to the base together with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlReferentialConstraintDefinition(SqlKeyword foreign, SqlKeyword key, SqlPunctuator lpar, SqlNameList referencingColumnList, Option<SqlPunctuator> comma, Option<SqlReferencePeriodSpecification> referencingPeriodSpecification, SqlPunctuator rpar, SqlReferencesSpecification referencesSpecification, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(foreign, key, lpar, referencingColumnList, rpar, referencesSpecification) ? foreign : null!, key, lpar, referencingColumnList, comma, referencingPeriodSpecification, rpar, referencesSpecification)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlReferentialConstraintDefinition(ref LocationInfo locationInfo, SqlKeyword foreign, SqlKeyword key, SqlPunctuator lpar, SqlNameList referencingColumnList, Option<SqlPunctuator> comma, Option<SqlReferencePeriodSpecification> referencingPeriodSpecification, SqlPunctuator rpar, SqlReferencesSpecification referencesSpecification)
        : base(ref locationInfo, false)
    {
        Foreign = foreign;
        Key = key;
        Lpar = lpar;
        ReferencingColumnList = referencingColumnList;
        Comma = comma;
        ReferencingPeriodSpecification = referencingPeriodSpecification;
        Rpar = rpar;
        ReferencesSpecification = referencesSpecification;
    }

    /// <summary>
    /// Leaves every child field unset; only the location and the caller's error flag reach the
    /// base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlReferentialConstraintDefinition(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Used by NodeFactory for error nodes made from raw text; all child fields stay unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlReferentialConstraintDefinition(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node at a location: passes isError true and assigns no children, so code reading such
    /// a node cannot rely on the required fields being non-null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlReferentialConstraintDefinition(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlReferentialConstraintDefinition(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.ReferentialConstraintDefinition;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Indexes follow declaration order. The optional members at 4 and 5 fill the slot through
        // their Option. Any index outside 0 to 7 throws.
        switch (index)
        {
            case 0:
                return slot.Fill(Foreign);
            case 1:
                return slot.Fill(Key);
            case 2:
                return slot.Fill(Lpar);
            case 3:
                return slot.Fill(ReferencingColumnList);
            case 4:
                return Comma.Fill(ref slot);
            case 5:
                return ReferencingPeriodSpecification.Fill(ref slot);
            case 6:
                return slot.Fill(Rpar);
            case 7:
                return slot.Fill(ReferencesSpecification);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 8;

    /// <summary>
    /// The factory is created on first access and then reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlReferentialConstraintDefinition, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// A null argument keeps the current child. comma has three states: null keeps Comma, true
    /// inserts a new comma punctuator, and false removes it. Foreign, Key, Lpar and Rpar are always
    /// taken from this node. For example, Copy(comma: false) gives a node whose other children are
    /// unchanged and whose Comma is empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlReferentialConstraintDefinition Copy(SqlNameList? referencingColumnList = null, bool? comma = null, Option<SqlReferencePeriodSpecification>? referencingPeriodSpecification = null, SqlReferencesSpecification? referencesSpecification = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        SqlReferentialConstraintDefinition copy = SqlEmit.Instance.CreateReferentialConstraintDefinition(
            Foreign,
            Key,
            Lpar,
            referencingColumnList ?? ReferencingColumnList,
            comma.HasValue
                ? (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Comma : Option.Empty)
                : Comma,
            referencingPeriodSpecification ?? ReferencingPeriodSpecification,
            Rpar,
            referencesSpecification ?? ReferencesSpecification);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Runs the replacer context over every child in slot order, the optional ones included, and
    /// emits a new node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => SqlEmit.Instance.CreateReferentialConstraintDefinition(
            ctx.Apply<SqlKeyword>(Foreign),
            ctx.Apply<SqlKeyword>(Key),
            ctx.Apply<SqlPunctuator>(Lpar),
            ctx.Apply<SqlNameList>(ReferencingColumnList),
            ctx.Apply<SqlPunctuator>(Comma),
            ctx.Apply<SqlReferencePeriodSpecification>(ReferencingPeriodSpecification),
            ctx.Apply<SqlPunctuator>(Rpar),
            ctx.Apply<SqlReferencesSpecification>(ReferencesSpecification));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlReferentialConstraintDefinition, Builder>
    {
        /// <summary>
        /// Both error-node overloads use constructors that assign no children.
        /// </summary>
        protected override SqlReferentialConstraintDefinition CreateErrorNode(ref LocationInfo location)
            => new SqlReferentialConstraintDefinition(ref location);

        protected override SqlReferentialConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
            => new SqlReferentialConstraintDefinition(text);

        public override Builder CreateBuilder(SqlReferentialConstraintDefinition node)
            => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlReferentialConstraintDefinition>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes the children in slot order; CreateObject reads them back in exactly this order,
        /// so the two lists must stay aligned.
        /// </summary>
        protected override void WriteChildren(SqlReferentialConstraintDefinition node, SerializerContext ctx)
        {
            ctx.Write<SqlKeyword>(node.Foreign);
            ctx.Write<SqlKeyword>(node.Key);
            ctx.Write<SqlPunctuator>(node.Lpar);
            ctx.Write<SqlNameList>(node.ReferencingColumnList);
            node.Comma.Serialize(ctx);
            node.ReferencingPeriodSpecification.Serialize(ctx);
            ctx.Write<SqlPunctuator>(node.Rpar);
            ctx.Write<SqlReferencesSpecification>(node.ReferencesSpecification);
        }

        /// <summary>
        /// The trailing 0 picks the unchecked constructor, so children read from the stream are
        /// stored without going through MemberValidation.
        /// </summary>
        protected override SqlReferentialConstraintDefinition CreateObject(SerializerContext ctx)
            => new SqlReferentialConstraintDefinition(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                (SqlNameList)ctx.Read(),
                Option<SqlPunctuator>.Read(ctx),
                Option<SqlReferencePeriodSpecification>.Read(ctx),
                (SqlPunctuator)ctx.Read(),
                (SqlReferencesSpecification)ctx.Read(),
                0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlReferentialConstraintDefinition>
    {
        /// <summary>
        /// Only the children a caller may change have members here; the keywords and parentheses
        /// are not set through this builder.
        /// </summary>
        private BaseBuilder.Member<SqlNameList> referencingColumnList;
        /// <summary>
        /// Null means unspecified; true or false ask for the comma to be added or removed when the
        /// node is built.
        /// </summary>
        private bool? comma;
        private BaseBuilder.Member<SqlReferencePeriodSpecification> referencingPeriodSpecification;
        private BaseBuilder.Member<SqlReferencesSpecification> referencesSpecification;

        public Builder(SqlReferentialConstraintDefinition? origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                referencingColumnList.Value = origin.ReferencingColumnList;
                // comma is assigned only when the origin has a comma, so it becomes true or stays
                // null and is never false here. A null value then keeps the origin's empty Comma
                // during Copy.
                if (origin.Comma.HasValue)
                {
                    comma = origin.Comma.HasValue;
                }
                // When the origin has no period specification, the member keeps its default value.
                if (origin.ReferencingPeriodSpecification.HasValue)
                {
                    referencingPeriodSpecification.Value = origin.ReferencingPeriodSpecification.Value;
                }
                referencesSpecification.Value = origin.ReferencesSpecification;
            }
        }

        public override int TypeId => SqlConstants.ReferentialConstraintDefinition;

        public SqlNameList ReferencingColumnList
        {
            get => referencingColumnList.Value;
            // Null is rejected because the column list is required; the period specification
            // setter below accepts null because that child is optional.
            set => referencingColumnList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ReferencingColumnList value can't be null."), this);
        }

        /// <summary>
        /// The member field is passed by ref so that GetBuilder can attach the obtained builder to
        /// this builder's own storage.
        /// </summary>
        public TBuilder GetReferencingColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlNameList
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref referencingColumnList);

        public SqlNameList.Builder GetReferencingColumnListBuilder()
            => GetReferencingColumnListBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);

        public void SetReferencingColumnListBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlNameList
            => referencingColumnList.SetBuilder((IAstBuilder<SqlNameList>)builder, this);

        /// <summary>
        /// The static lambda returns a ref to the field, so the proxy reaches this builder's member
        /// without capturing any state.
        /// </summary>
        public MemberProxy<SqlNameList> GetReferencingColumnListSlot()
            => BaseBuilder.CreateMemberProxy<Builder, SqlNameList>(this, static builder => ref builder.referencingColumnList);

        public bool? Comma
        {
            get => comma;
            set
            {
                comma = value;
                // Comma is a plain field rather than a Member, so the change has to be flagged
                // explicitly here.
                SetModified();
            }
        }

        public SqlReferencePeriodSpecification ReferencingPeriodSpecification
        {
            get => referencingPeriodSpecification.Value;
            set => referencingPeriodSpecification.SetValue(value, this);
        }

        public TBuilder GetReferencingPeriodSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlReferencePeriodSpecification
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlReferencePeriodSpecification, TNode, TBuilder>(factory, ref referencingPeriodSpecification);

        public void SetReferencingPeriodSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlReferencePeriodSpecification
            => referencingPeriodSpecification.SetBuilder((IAstBuilder<SqlReferencePeriodSpecification>)builder, this);

        public MemberProxy<SqlReferencePeriodSpecification> GetReferencingPeriodSpecificationSlot()
            => BaseBuilder.CreateMemberProxy<Builder, SqlReferencePeriodSpecification>(this, static builder => ref builder.referencingPeriodSpecification);

        public SqlReferencesSpecification ReferencesSpecification
        {
            get => referencesSpecification.Value;
            set => referencesSpecification.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ReferencesSpecification value can't be null."), this);
        }

        public TBuilder GetReferencesSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlReferencesSpecification
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlReferencesSpecification, TNode, TBuilder>(factory, ref referencesSpecification);

        public SqlReferencesSpecification.Builder GetReferencesSpecificationBuilder()
            => GetReferencesSpecificationBuilder<SqlReferencesSpecification, SqlReferencesSpecification.Builder>(SqlReferencesSpecification.Factory);

        public void SetReferencesSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlReferencesSpecification
            => referencesSpecification.SetBuilder((IAstBuilder<SqlReferencesSpecification>)builder, this);

        public MemberProxy<SqlReferencesSpecification> GetReferencesSpecificationSlot()
            => BaseBuilder.CreateMemberProxy<Builder, SqlReferencesSpecification>(this, static builder => ref builder.referencesSpecification);

        protected override SqlReferentialConstraintDefinition BuildImpl()
        {
            // With an origin, the node is built by copying it, and for each member a nested
            // builder's result takes precedence over a directly set value. For example, after
            // GetReferencingColumnListBuilder() has been called, Copy uses the list built from
            // that builder instead of referencingColumnList.Value.
            if (Origin is not null)
            {
                return Origin.Copy(
                    referencingColumnList.Builder?.Build() ?? referencingColumnList.Value,
                    comma,
                    Option.New(referencingPeriodSpecification.Builder?.Build() ?? referencingPeriodSpecification.Value),
                    referencesSpecification.GetValue(),
                    CopyTrackerToken);
            }

            try
            {
                // Without an origin, a fresh node is emitted from the members. A missing required
                // member surfaces as ArgumentNullException, which is rethrown as the exception
                // from GetMissingMemberException; only this branch performs that conversion.
                return SqlEmit.Instance.ReferentialConstraintDefinition(
                    referencesSpecification.GetValue(),
                    referencingColumnList.Builder?.Build() ?? referencingColumnList.Value,
                    comma,
                    referencingPeriodSpecification.Builder?.Build() ?? referencingPeriodSpecification.Value,
                    Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
