/*
 * Models one option of an ALTER VIEW statement as an immutable syntax-tree node with a single
 * SqlAlterRename child. Regular nodes come from validating constructors that reject a null child.
 * The serializer uses an unvalidated constructor instead. Error nodes carry only a location or raw
 * text and leave the child unset. The serializer, the slot accessors, Copy and Replace all work on
 * that one child, and Copy and Replace rebuild the node through PgEmit. The nested Builder holds
 * the child either as a finished value or as a child builder and resolves it in BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

public class PgAlterViewRename : PgCompound, ISqlAlterViewOption
{
    /// <summary>
    /// Returned by Serializer.Key to identify this node type's serialized form.
    /// </summary>
    private const long uniqueKey = 639276723731532007L;
    public const string NodeName = "AlterViewRename"; //Editor


    [ExcludeFromCodeCoverage]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgAlterViewRename> //Editor
    {
        public override long Key { get { return PgAlterViewRename.uniqueKey; } }

        /// <summary>
        /// Writes only the single child; CreateObject must read back exactly one value to stay in
        /// step.
        /// </summary>
        protected override void WriteChildren(PgAlterViewRename node, SerializerContext ctx)
        {
            ctx.Write(node.AlterRename);
        }

        protected override PgAlterViewRename CreateObject(SerializerContext ctx)
        {
            // The int argument selects the constructor that assigns without MemberValidation, so
            // whatever is read back is stored as it is instead of throwing on null.
            return new PgAlterViewRename((SqlAlterRename)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Set by the validating constructors; the error-node constructors never assign it, so it is
    /// null on error nodes.
    /// </summary>
    public readonly SqlAlterRename AlterRename;

    /// <summary>
    /// MemberValidation either throws or returns true, so the null arm of the conditional is never
    /// taken; the conditional only lets the check run inside the constructor initializer, before
    /// chaining.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterViewRename(SqlAlterRename alterRename) : this(MemberValidation(alterRename) ? alterRename : null, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlAlterRename alterRename)
    {
        // The exception names the public member AlterRename rather than the constructor parameter.
        string argName = alterRename == null ? "AlterRename" : null;
        if (argName != null)
        {
            throw new ArgumentNullException(argName, "PgAlterViewRename must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused int parameter only separates this overload from the validating one that takes the
    /// same child type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterViewRename(SqlAlterRename alterRename, int __filler) : base(0)
    {
        AlterRename = alterRename;
    }

    /// <summary>
    /// Validates like the plain constructor, then chains to the constructor below, which records
    /// the location and passes false as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterViewRename(SqlAlterRename alterRename, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(alterRename) ? alterRename : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgAlterViewRename(ref LocationInfo locationInfo, SqlAlterRename alterRename) : base(ref locationInfo, false)
    {
        AlterRename = alterRename;
    }

    /// <summary>
    /// Lets a derived type pick the error flag itself; no child is assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterViewRename(
        ref LocationInfo locationInfo,
        bool isError
    ) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node made from raw text; the child stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgAlterViewRename(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node made from a location alone, passing true as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgAlterViewRename(
        ref LocationInfo locationInfo
    ) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgAlterViewRename(
        PlainAtom node
    ) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.AlterViewRename; } }

    /// <summary>
    /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) {
            return slot.Fill(AlterRename);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }


    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgAlterViewRename, PgAlterViewRename.Builder>
    {
        protected override PgAlterViewRename CreateErrorNode(
            ref LocationInfo location
        )
        {
            return new PgAlterViewRename(
                ref location
            );
        }

        protected override PgAlterViewRename CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PgAlterViewRename(text);
        }

        public override Builder CreateBuilder(PgAlterViewRename node) { //Editor
            return new Builder(node);
        }
    }

    private static NodeFactory factory;

    /// <summary>
    /// Built on first access and cached in the static field; new hides the inherited Factory
    /// member.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<PgAlterViewRename, Builder> Factory => factory ?? (factory = new NodeFactory()); //Editor


    /// <summary>
    /// Every argument is passed unchanged to the child's Copy, the result is wrapped in a new node
    /// through PgEmit, and the copy is then reported through TrackCopy with the same token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterViewRename Copy(Option<SqlAlterRenameElementKeyword>? column = null, Option<SqlName>? sourceColumnName = null, Sequence<SqlName, SqlComma> targetColumnName = null, ICopyTrackerTokenSource trackerTokenSource = null) //Editor
    {
        var newNode = PgEmit.Instance.CreateAlterViewRename(AlterRename.Copy(column, sourceColumnName, targetColumnName, trackerTokenSource)); //Editor
        base.TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    /// <summary>
    /// Applies the replacer context to the only child and wraps whatever comes back in a new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return PgEmit.Instance.CreateAlterViewRename( //Editor
            ctx.Apply(AlterRename)
        );
    }


    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgAlterViewRename> //Editor
    {
        /// <summary>
        /// With an origin, the member starts out holding that node's child, so the builder edits a
        /// copy; without one it stays empty until set.
        /// </summary>
        public Builder(PgAlterViewRename origin = null) : base(origin) { if (origin != null)
            {
                alterRename.Value = origin.AlterRename;
                
            }
        }

        public override int TypeId { get { return PgConstants.AlterViewRename; } }

        
        private BaseBuilder.Member<SqlAlterRename> alterRename;
        public SqlAlterRename AlterRename {
            get {
                return alterRename.Value;
            }
            // Null is rejected here at assignment rather than surfacing later at build time.
            set {
                alterRename.SetValue(
                    value ?? throw new ArgumentNullException(
                        nameof(value), 
                        "AlterRename value can't be null."
                    ) 
                    , this
                );
            }
        }

        /// <summary>
        /// Puts a child builder made by the given factory into the member, so later edits go
        /// through it; the parameterless overload below uses SqlAlterRename.Factory.
        /// </summary>
        public TBuilder GetAlterRenameBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlAlterRename where TBuilder : BaseBuilder, IAstBuilder<TNode>
        { //Editor
            return GetBuilder(factory, ref alterRename);
        }
        public SqlAlterRename.Builder GetAlterRenameBuilder() => this.GetAlterRenameBuilder(SqlAlterRename.Factory); //Editor

        public void SetAlterRenameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAlterRename
        { //Editor
            alterRename.SetBuilder(builder, this);
        }

        public MemberProxy<SqlAlterRename> GetAlterRenameSlot() {
            return CreateMemberProxy(this, static builder => ref builder.alterRename); //Editor
        }

        protected override PgAlterViewRename BuildImpl() {
            try {
                // An attached child builder wins: its Build result is used, and the stored Value
                // only when no builder is attached; an ArgumentNullException raised here is
                // rethrown as the missing-member exception.
                return PgEmit.Instance.AlterViewRename( //Editor
                    alterRename.Builder?.Build() ?? alterRename.Value
                );
            }
            catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
