/*
 * Models a select-body clause written as CLUSTER BY followed by a comma-separated list of order-by
 * values. It holds the two keywords and the sequence as three read-only children. Internal
 * constructors check every child for null before chaining to protected constructors that only
 * assign fields, and the remaining constructors build error nodes for the factory. Tree walkers
 * reach the children through GetSlot. The serializer writes and reads them in the same Cluster,
 * By, Columns order, and Copy, Replace and the Builder all make new nodes through HvEmit.Instance
 * instead of calling constructors directly.
 */
namespace Miberia.Hv.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using SnowflakeScript = SnowFlake.Common.Script.Ast;
using AnsiSql = Miberia.AnsiSql.AST;

/// <summary>
/// Sequence written with presence of cluster keyword. By keyword should be allways present. Variant 1
/// (CLUSTER) BY c1, c2, c3
/// </summary>
[Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content", true, false)]
[Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("CLUSTER BY", true, false)]
public class HvSelectClusterBy : AnsiSql.SqlSelectBodyClause, IHvAst
{
    #region Metadata
    /// <summary>
    /// Name.
    /// </summary>
    public const string NodeName = "SelectClusterBy";
    /// <summary>
    /// Every constructor reads this field, so this type's static initialization, including the read
    /// of HvLanguageServices.InitToken, has run before any node exists.
    /// </summary>
    private static readonly Nil InitToken = HvLanguageServices.InitToken;
    #endregion
    /// <summary>
    /// Member
    /// </summary>
    public readonly AnsiSql.SqlKeyword Cluster;

    /// <summary>
    /// Member
    /// </summary>
    public readonly AnsiSql.SqlKeyword By;

    /// <summary>
    /// Member
    /// </summary>
    public readonly Sequence<
        AnsiSql.SqlOrderByValue,
        AnsiSql.SqlComma> Columns;

    /// <summary>
    /// MemberValidation runs in the constructor initializer, before any field is set, and either
    /// throws or returns true, so the conditional always forwards cluster. The trailing 0 selects
    /// the overload that assigns the fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvSelectClusterBy(
AnsiSql.SqlKeyword cluster,
AnsiSql.SqlKeyword by,
Sequence<
        AnsiSql.SqlOrderByValue,
        AnsiSql.SqlComma> columns) : this(
MemberValidation(cluster, by, columns) ? cluster : null,
by,
columns,
0)
    {
    }

    /// <summary>
    /// Returns a bool only so it can be called inside a constructor initializer; it never returns
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
AnsiSql.SqlKeyword cluster,
AnsiSql.SqlKeyword by,
Sequence<
        AnsiSql.SqlOrderByValue,
        AnsiSql.SqlComma> columns)
    {
        // Reports the first null member in declaration order. For example, with cluster set and
        // both by and columns null, the exception names By, not Columns.
        var name =
    cluster is null ? "Cluster" :
    by is null ? "By" :
    columns is null ? "Columns" :
        null;
        if(name != null)
        {
            throw new global::System.ArgumentNullException(name, $"HvSelectClusterBy must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Assigns the fields with no null checks. The int parameter only tells this overload apart
    /// from the internal one with the same member types, and the serializer uses it to rebuild
    /// nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvSelectClusterBy(
AnsiSql.SqlKeyword cluster,
AnsiSql.SqlKeyword by,
Sequence<
        AnsiSql.SqlOrderByValue,
        AnsiSql.SqlComma> columns,
int __filler) : base(0)
    {
        _ = InitToken;
        Cluster = cluster;
        By = by;
        Columns = columns;

    }

    /// <summary>
    /// Same validation as the other internal constructor, but also records the source location and
    /// reaches the base with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvSelectClusterBy(
AnsiSql.SqlKeyword cluster,
AnsiSql.SqlKeyword by,
Sequence<
        AnsiSql.SqlOrderByValue,
        AnsiSql.SqlComma> columns,
ref LocationInfo locationInfo) : this(
ref locationInfo,
MemberValidation(cluster, by, columns) ? cluster : null,
by,
columns)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvSelectClusterBy(
ref LocationInfo locationInfo,
AnsiSql.SqlKeyword cluster,
AnsiSql.SqlKeyword by,
Sequence<
        AnsiSql.SqlOrderByValue,
        AnsiSql.SqlComma> columns) : base(ref locationInfo, false)
    {
        _ = InitToken;
        Cluster = cluster;
        By = by;
        Columns = columns;

    }

    /// <summary>
    /// Leaves Cluster, By and Columns null; the caller decides whether the node is flagged as an
    /// error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvSelectClusterBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Error form built from raw text atoms; no member is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal HvSelectClusterBy(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Located error form: always passes isError true and leaves all three members null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal HvSelectClusterBy(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected HvSelectClusterBy(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => HvConstants.SelectClusterBy;

    /// <summary>
    /// Position 0 is Cluster and 1 is By. Position 2 hands the slot to the Columns sequence, which
    /// fills it itself. Any other index throws, so callers must stay below SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0:
                return slot.Fill(Cluster);
            case 1:
                return slot.Fill(By);

            case 2:
                return Columns.Fill(ref slot);

            default:
                throw new global::System.ArgumentException("Index out of bounds");
        }

    }

    /// <summary>
    /// Must equal the number of indexes GetSlot accepts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    #region Factory
    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Gets an instance of <see cref="Factory{TNode, TBuilder}"/> that works with <see cref="HvSelectClusterBy"/>.
    /// It can be used to create <see cref="HvSelectClusterBy.Builder"/> objects or
    /// to create parsing errors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<HvSelectClusterBy, HvSelectClusterBy.Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Both error overloads use constructors that leave every member null, and CreateBuilder starts
    /// from the given node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<HvSelectClusterBy, HvSelectClusterBy.Builder>
    {
        protected override HvSelectClusterBy CreateErrorNode(ref LocationInfo location)
        {
            return new HvSelectClusterBy(ref location);
        }

        protected override HvSelectClusterBy CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new HvSelectClusterBy(text);
        }

        public override Builder CreateBuilder(HvSelectClusterBy node)
        {
            return new Builder(node);
        }
    }
    #endregion
    #region Copy

    /// <summary>
    /// Creates a copy of the current 'SelectClusterBy' object.
    /// Any non-null parameters will be used on the copy, while the original's values will be used for any null values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public HvSelectClusterBy Copy(Sequence<
        AnsiSql.SqlOrderByValue,
        AnsiSql.SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Cluster and By are always carried over from this node; only Columns can be swapped, and
        // a null argument keeps the current sequence. Calling Copy() with no arguments therefore
        // gives a new node with the same three children.
        var result = HvEmit.Instance.CreateSelectClusterBy(
            
            this.Cluster,
            
            this.By,
            
            columns ?? this.Columns);
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    #endregion
    #region Replace
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Passes each child through the replacer context in Cluster, By, Columns order and builds
        // a fresh node from the results.
        return HvEmit.Instance.CreateSelectClusterBy(
        ctx.Apply(Cluster),
        ctx.Apply(By),
        ctx.Apply<
        AnsiSql.SqlOrderByValue, 
        AnsiSql.SqlComma>(Columns));
    }
    #endregion
    #region Misc
    /// <summary>
    /// Gets the <see cref="LanguageServices"/> instance related to the language for this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => HvLanguageServices.Instance;
    #endregion
    /// <summary>
    /// The Export attribute publishes this class through MEF as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<HvSelectClusterBy>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(HvSelectClusterBy node, SerializerContext ctx)
        {
            
            
            // The order here must match the reads in CreateObject: the two keywords go through the
            // context, then the sequence writes itself.
            ctx.Write(node.Cluster);
            ctx.Write(node.By);
            node.Columns.Serialize(ctx);
        }

        protected override HvSelectClusterBy CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the three reads happen in the order
            // WriteChildren wrote them. The filler constructor skips null validation.
            return new HvSelectClusterBy((AnsiSql.SqlKeyword)ctx.Read(), (AnsiSql.SqlKeyword)ctx.Read(), Sequence<AnsiSql.SqlOrderByValue, AnsiSql.SqlComma>.Read(ctx) ,0);
        }
    }
    private const long uniqueKey = 639276723729546767L;

    /// <summary>
    /// Represents a builder for objects of the <see cref="HvSelectClusterBy"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<HvSelectClusterBy>
    {

        /// <summary>
        /// Holds a finished sequence. Once columnsBuilder exists, its output takes precedence over
        /// this value in BuildImpl.
        /// </summary>
        private Sequence<
    AnsiSql.SqlOrderByValue,
    AnsiSql.SqlComma> columns;

        private SequenceBuilder<
    AnsiSql.SqlOrderByValue,
    AnsiSql.SqlComma> columnsBuilder;

        /// <summary>
        /// Starting from a node copies only its Columns; the builder never holds Cluster or By.
        /// </summary>
        public Builder(
HvSelectClusterBy origin = null) : base(origin)
        {
            if(origin != null)
            {
                columns = origin.Columns;
            }
        }

        public override int TypeId => HvConstants.SelectClusterBy;

        /// <summary>
        /// Created on first use from the current columns value and kept until Columns is assigned
        /// again.
        /// </summary>
        public SequenceBuilder<
        AnsiSql.SqlOrderByValue,
        AnsiSql.SqlComma> ColumnsBuilder => columnsBuilder ??= CreateSequenceBuilder(columns);

        public Sequence<
    AnsiSql.SqlOrderByValue,
    AnsiSql.SqlComma> Columns
        {
            get
            {
                return columns;
            }
            set
            {
                // Assigning a sequence marks the builder modified and drops any pending sequence
                // builder, so the assigned value is the one that gets built.
                columns = value;
                SetModified();
                columnsBuilder = null;
            }
        }

        /// <summary>
        /// Builds a new <see cref="HvSelectClusterBy"/> instance with the values stored in this object.
        /// It may throw exceptions, so you may prefer to use <see cref="HvSelectClusterBy.Builder.TryBuild"/>.
        /// </summary>
        protected override HvSelectClusterBy BuildImpl()
        {

            // With an origin, the result is a copy of it that reuses the origin's keywords. A null
            // columns value here makes Copy keep the origin's sequence.
            if(Origin != null)
            {

                return
Origin.Copy(

columnsBuilder?.Build() ??columns,

CopyTrackerToken);

            }

            // Without an origin, only the columns and comments are passed. Any
            // ArgumentNullException raised while building is rethrown as the builder's
            // missing-member exception.
            try
            {
                return HvEmit.Instance.SelectClusterBy
                (

columnsBuilder?.Build() ??columns , Comments);
            }
            catch(ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }


}
