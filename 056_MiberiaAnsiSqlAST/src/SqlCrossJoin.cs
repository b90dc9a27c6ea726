/*
 * Represents a CROSS JOIN node in the SQL syntax tree, holding the CROSS and JOIN keywords plus an
 * optional table reference passed to the SqlJoinElement base. The public-facing internal
 * constructors check the keywords for null and then chain to protected constructors that only
 * assign fields. Copy and Replace build new nodes through SqlEmit.Instance.CreateCrossJoin rather
 * than by calling constructors directly. The serializer writes and reads the three children in one
 * fixed order. The Builder either copies an origin node with a new table reference or creates a
 * fresh node through SqlEmit.Instance.CrossJoin.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST;
public class SqlCrossJoin : SqlJoinElement, IPartialGrammarElement
{
    [First]
    public readonly SqlKeyword Cross;
    [After("Cross")]
    public readonly SqlKeyword Join;
    public const string NodeName = "CrossJoin";
    private static NodeFactory factory;
    private const long uniqueKey = 639276723485825927L;

    public virtual string GetPartialGrammarElement(IElementsContext context)
    {
        return "CROSS JOIN";
    }

    [ExcludeFromCodeCoverage]
    internal SqlCrossJoin(SqlKeyword cross, SqlKeyword join, Option<SqlTableReference> tableReference2) :
        this(MemberValidation(cross, join) ? cross : null,join, tableReference2, 0)
    {
    }

	[ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword cross, SqlKeyword join)
    {
        // Cross is checked before Join, so when both are null the exception names "Cross".
        var errorMsg = cross is null ? "Cross" : join is null ? "Join" : null;
        if (!string.IsNullOrEmpty(errorMsg)) throw new ArgumentNullException(errorMsg, $"{nameof(SqlCrossJoin)} must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SqlCrossJoin(SqlKeyword cross, SqlKeyword join, Option<SqlTableReference> tableReference2, int __filler) : base(tableReference2, 0)
    {
        this.Cross = cross;
        this.Join = join;
    }

    [ExcludeFromCodeCoverage]
    internal SqlCrossJoin(SqlKeyword cross, SqlKeyword join, Option<SqlTableReference> tableReference2, ref LocationInfo locationInfo) :
        this(ref locationInfo, MemberValidation(cross, join) ? cross : null,join, tableReference2)
    {
    }

	[ExcludeFromCodeCoverage]
    protected SqlCrossJoin(ref LocationInfo locationInfo, SqlKeyword cross, SqlKeyword join, Option<SqlTableReference> tableReference2) : base(ref locationInfo, tableReference2)
    {
        this.Cross = cross;
        this.Join = join;
    }

    [ExcludeFromCodeCoverage]
    protected SqlCrossJoin(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlCrossJoin(Sequence<PlainAtom> text) : base(text)
    {
    }

	[ExcludeFromCodeCoverage]
    protected internal SqlCrossJoin(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlCrossJoin(PlainAtom node) : base(node)
    {
    }

	[ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return SqlConstants.CrossJoin;
        }
    }

	[ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The child order is 0 Cross, 1 Join, 2 table reference; it must stay in step with
        // SlotCount below, and any other index throws.
        switch (index) {
            case 0:
                return slot.Fill(this.Cross);
            case 1:
                return slot.Fill(this.Join);
            case 2:
                return this.TableReference2.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get {
            return 3;
        }
    }

	[ExcludeFromCodeCoverage]
    public static Factory<SqlCrossJoin, Builder> Factory {
        get {
            // The factory is created on first access and then reused from the static field.
            return factory ?? (factory = new NodeFactory());
        }
    }

	[ExcludeFromCodeCoverage]
    protected override SqlJoinElement CopyJoinElement(Option<SqlTableReference>? tableReference2, ICopyTrackerTokenSource trackerTokenSource)
    {
        // Lets base-class copying produce a SqlCrossJoin through the same Copy logic.
        return Copy(tableReference2, trackerTokenSource);
    }

	[ExcludeFromCodeCoverage]
    public SqlCrossJoin Copy(Option<SqlTableReference>? tableReference2 = default, ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
    {
        // A null argument keeps the current table reference, so Copy() with no arguments gives a
        // node with the same three children; the keywords are always taken from this node.
        var node = SqlEmit.Instance.CreateCrossJoin(this.Cross, this.Join, tableReference2.HasValue ? tableReference2.Value : TableReference2);
        // Records the new node against this one for the given tracker token source, if one is
        // supplied.
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each of the three children is passed through the replacer context before a new node is
        // created.
        return SqlEmit.Instance.CreateCrossJoin(ctx.Apply<SqlKeyword>(this.Cross), ctx.Apply<SqlKeyword>(this.Join), ctx.Apply<SqlTableReference>(this.TableReference2));
    }
	[ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlCrossJoin, Builder>
    {
        /// <summary>
        /// Error nodes come from the constructors that take only a location or the raw text, so
        /// they carry no keywords.
        /// </summary>
        protected override SqlCrossJoin CreateErrorNode(ref LocationInfo location)
        {
            return new SqlCrossJoin(ref location);
        }

        protected override SqlCrossJoin CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlCrossJoin(text);
        }

        public override Builder CreateBuilder(SqlCrossJoin node)
        {
            return new Builder(node);
        }
    }

	[ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlCrossJoin>
    {
        public override long Key {
            get {
                return uniqueKey;
            }
        }

        protected override void WriteChildren(SqlCrossJoin node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The write order Cross, Join, table reference must match the reads in CreateObject.
            ctx.Write(node.Cross);
            ctx.Write(node.Join);
            node.TableReference2.Serialize(ctx);
        }

        protected override SqlCrossJoin CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the first Read supplies Cross and the
            // second supplies Join; the filler-int constructor builds the node without null
            // validation.
            return new SqlCrossJoin((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlTableReference>.Read(ctx), 0);
        }
    }

	[ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlCrossJoin>
    {
        public Builder(SqlCrossJoin origin = null) : base(origin)
        {
            // A builder with no origin starts with an empty table reference member.
            if (origin is null) return;
            // Only the table reference is exposed on the builder; the keywords are reused from the
            // origin when BuildImpl calls Copy.
            if (origin.TableReference2.HasValue)
            	this.tableReference2.Value = origin.TableReference2.Value;
        }

        public override int TypeId {
            get {
                return SqlConstants.CrossJoin;
            }
        }

        private Member<SqlTableReference> tableReference2;
        public SqlTableReference TableReference2 {
            get {
                return this.tableReference2.Value;
            }
            set {
                this.tableReference2.SetValue(value, this);
            }
        }

        public TBuilder GetTableReference2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableReference where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.tableReference2);
        }

        public void SetTableReference2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableReference
        {
            this.tableReference2.SetBuilder(builder, this);
        }

        public MemberProxy<SqlTableReference> GetTableReference2Slot()
        {
            // The proxy reaches the member through a ref accessor, so changes made through it land
            // on this builder's field.
            return CreateMemberProxy<Builder, SqlTableReference>(this, builder => ref builder.tableReference2);
        }

        protected override SqlCrossJoin BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(Option.New<SqlTableReference>(this.tableReference2.Builder?.Build() ?? this.tableReference2.Value), CopyTrackerToken);
            try {
                // SqlEmit.CrossJoin supplies the keywords itself and attaches the builder's
                // Comments; an ArgumentNullException from it is rethrown as a missing-member
                // exception.
                return SqlEmit.Instance.CrossJoin(this.tableReference2.Builder?.Build() ?? this.tableReference2.Value, Comments);
            }
            catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
