/*
 * Represents one parsed import statement as an immutable syntax node with an optional leading
 * point operator, an import keyword, two optional qualifier nodes and two ordered child sequences.
 * The mandatory members are checked for null on the validating constructors, then exposed for
 * traversal through numbered slots, written and read back by the serializer in that same order,
 * and rebuilt through TdsEmit when copying or replacing. Edits go through the nested Builder: it
 * is seeded from an existing node, collects values or nested builders per member, and on BuildImpl
 * either copies the origin or asks TdsEmit for a fresh node.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Ast;

public class TdsCommonImport : TdsStatWithPoint
{
    #region Constants

    public const string NodeName = "CommonImport";
    /// <summary>
    /// Returned as the serializer's Key for this node type.
    /// </summary>
    const long uniqueKey = 639276723738832430L;

    #endregion
    #region Mandatory members

    public readonly TdsKeyword Import;

    #endregion
    #region Optional members

    public readonly Option<TdsCommonImportInFile> InFileNode;
    public readonly Option<TdsCommonImportInModOrHoldFree> InModOrHoldFreeNode;

    #endregion
    #region Sequential members

    public readonly Sequence<TdsCommonImportPart> Parts;
    public readonly Sequence<TdsCommonImportApply> ApplyNode;

    #endregion

    /// <summary>
    /// Finds the first Parts entry that is a format clause; yields null when there is none, and any
    /// later format clauses are ignored.
    /// </summary>
    public TdsCommonImportFormat ImportFormat =>
        Parts.FirstOrDefault(clause => clause is TdsCommonImportFormat) as TdsCommonImportFormat;

    public TdsCommonImportFrom ImportFrom =>
        Parts.FirstOrDefault(clause => clause is TdsCommonImportFrom) as TdsCommonImportFrom;

    public TdsCommonImportLayoutName ImportLayout =>
        Parts.FirstOrDefault(clause => clause is TdsCommonImportLayoutName) as TdsCommonImportLayoutName;

    /// <summary>
    /// Collects the label text of every apply entry into a case-insensitive set, so labels "Foo"
    /// and "FOO" collapse into one entry; an empty ApplyNode gives an empty set.
    /// </summary>
    public HashSet<string> GetApplyDmlNames()
    {
        return ApplyNode.Select(apply => apply.Label.Text).ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword import, Sequence<TdsCommonImportPart> parts,
        Sequence<TdsCommonImportApply> applyNode)
    {
        // Checks Import, then Parts, then ApplyNode, and names only the first null one in the
        // exception; the optional members and point are not checked.
        var memberNull = import == null
            ? "Import"
            : parts == null
                ? "Parts"
                : applyNode == null
                    ? "ApplyNode"
                    : null;
        if (memberNull != null)
        {
            throw new ArgumentNullException(memberNull, "TdsCommonImport must not contain null members.");
        }

        // Always true when it returns, so the calling constructors' ternary only serves to run
        // this check before delegating.
        return true;
    }

    /// <summary>
    /// Validates, then delegates to the non-validating constructor; the trailing 0 only picks that
    /// overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsCommonImport(Option<TdsOperator> point, TdsKeyword import, Option<TdsCommonImportInFile> inFileNode, Option<TdsCommonImportInModOrHoldFree> inModOrHoldFreeNode, Sequence<TdsCommonImportPart> parts, Sequence<TdsCommonImportApply> applyNode) : this(MemberValidation(import, parts, applyNode) ? point : default, import, inFileNode, inModOrHoldFreeNode, parts, applyNode, 0) { }

    /// <summary>
    /// Same validation as above, but keeps the supplied source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsCommonImport(Option<TdsOperator> point, TdsKeyword import, Option<TdsCommonImportInFile> inFileNode, Option<TdsCommonImportInModOrHoldFree> inModOrHoldFreeNode, Sequence<TdsCommonImportPart> parts, Sequence<TdsCommonImportApply> applyNode, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(import, parts, applyNode) ? point : default, import, inFileNode, inModOrHoldFreeNode, parts, applyNode) { }

    /// <summary>
    /// Skips validation; the serializer uses it when rebuilding a node from stored data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsCommonImport(Option<TdsOperator> point, TdsKeyword import, Option<TdsCommonImportInFile> inFileNode,
        Option<TdsCommonImportInModOrHoldFree> inModOrHoldFreeNode, Sequence<TdsCommonImportPart> parts,
        Sequence<TdsCommonImportApply> applyNode, int __filler)
        : base(point, 0)
    {
        this.Import = import;
        this.InFileNode = inFileNode;
        this.InModOrHoldFreeNode = inModOrHoldFreeNode;
        this.Parts = parts;
        this.ApplyNode = applyNode;
    }

    [ExcludeFromCodeCoverage]
    protected TdsCommonImport(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword import,
        Option<TdsCommonImportInFile> inFileNode, Option<TdsCommonImportInModOrHoldFree> inModOrHoldFreeNode,
        Sequence<TdsCommonImportPart> parts, Sequence<TdsCommonImportApply> applyNode)
        : base(ref locationInfo, point)
    {
        this.Import = import;
        this.InFileNode = inFileNode;
        this.InModOrHoldFreeNode = inModOrHoldFreeNode;
        this.Parts = parts;
        this.ApplyNode = applyNode;
    }

    /// <summary>
    /// Creates a node without members, flagged as an error or not by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsCommonImport(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsCommonImport(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor used by NodeFactory when only a location is known.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsCommonImport(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdsCommonImport(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.CommonImport;

    /// <summary>
    /// Slot indexes 0 to 5 follow the same member order the serializer writes; SlotCount must stay
    /// equal to the number of cases here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return Point.Fill(ref slot);
            case 1:
                return slot.Fill(this.Import);
            case 2:
                return this.InFileNode.Fill(ref slot);
            case 3:
                return this.InModOrHoldFreeNode.Fill(ref slot);
            case 4:
                return this.Parts.Fill(ref slot);
            case 5:
                return this.ApplyNode.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    #region Builder class accessors

    /// <summary>
    /// Created on first access through Factory and reused afterwards.
    /// </summary>
    static Factory<TdsCommonImport, Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TdsCommonImport, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    #endregion

    /// <summary>
    /// Passes only the point choice and tracker, so every other member is kept as it is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(bool? point = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        return Copy(point, trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// Null arguments mean keep the current member. For point, null keeps Point, true sets the
    /// point operator and false clears it; Import is always carried over.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsCommonImport Copy(bool? point = null, Option<TdsCommonImportInFile>? inFileNode = null,
        Option<TdsCommonImportInModOrHoldFree>? inModOrHoldFreeNode = null, Sequence<TdsCommonImportPart> parts = null,
        Sequence<TdsCommonImportApply> applyNode = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = TdsEmit.Instance.CreateCommonImport(
            point.HasValue ? point.Value ? Operator.Point : Option.Empty : Point,
            this.Import,
            inFileNode.HasValue ? inFileNode.Value : this.InFileNode,
            inModOrHoldFreeNode.HasValue ? inModOrHoldFreeNode.Value : this.InModOrHoldFreeNode,
            parts ?? Parts,
            applyNode ?? ApplyNode);
        // Records the copy against this node through the tracker source, if one is given.
        base.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Runs the replacer context over each child in slot order and builds a new node from the
        // results.
        return TdsEmit.Instance.CreateCommonImport(
            ctx.Apply(this.Point),
            ctx.Apply(this.Import),
            ctx.Apply(this.InFileNode),
            ctx.Apply(this.InModOrHoldFreeNode),
            ctx.Apply(this.Parts),
            ctx.Apply(this.ApplyNode));
    }

    #region NodeFactory class

    /// <summary>
    /// Supplies error nodes, from a location or from raw text, and builders that start from an
    /// existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdsCommonImport, Builder>
    {
        protected override TdsCommonImport CreateErrorNode(ref LocationInfo location)
        {
            return new TdsCommonImport(ref location);
        }

        protected override TdsCommonImport CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsCommonImport(text: text);
        }

        public override Builder CreateBuilder(TdsCommonImport node)
        {
            return new Builder(node);
        }
    }

    #endregion

    #region Serializer class

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsCommonImport>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order here must match the read order in CreateObject, or members will be read
        /// into the wrong positions.
        /// </summary>
        protected override void WriteChildren(TdsCommonImport node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            node.Point.Serialize(ctx);
            ctx.Write(node.Import);
            node.InFileNode.Serialize(ctx);
            node.InModOrHoldFreeNode.Serialize(ctx);
            node.Parts.Serialize(ctx);
            node.ApplyNode.Serialize(ctx);
        }

        protected override TdsCommonImport CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Uses the non-validating constructor, so null members are not rejected while reading.
            return new TdsCommonImport(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(),
                Option<TdsCommonImportInFile>.Read(ctx),
                Option<TdsCommonImportInModOrHoldFree>.Read(ctx), Sequence<TdsCommonImportPart>.Read(ctx),
                Sequence<TdsCommonImportApply>.Read(ctx), 0);
        }
    }

    #endregion

    #region Builder class

    /// <summary>
    /// Each optional member is held as a Member so it carries either a plain value or a nested
    /// builder; each sequence has both a stored Sequence and a lazily created SequenceBuilder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsCommonImport>
    {
        /// <summary>
        /// Null means leave the point as the origin has it; true or false force it on or off.
        /// </summary>
        bool? point;
        Member<TdsCommonImportInFile> inFileNode;
        Member<TdsCommonImportInModOrHoldFree> inModOrHoldFreeNode;
        Sequence<TdsCommonImportPart> parts;
        SequenceBuilder<TdsCommonImportPart> partsBuilder;
        Sequence<TdsCommonImportApply> applyNode;
        SequenceBuilder<TdsCommonImportApply> applyNodeBuilder;

        /// <summary>
        /// A null origin starts an empty builder that BuildImpl sends to TdsEmit instead of
        /// copying.
        /// </summary>
        public Builder(TdsCommonImport origin = null) : base(origin)
        {
            if (origin != null)
            {
                if (origin.Point.HasValue)
                {
                    // Stores true only when the origin has a point; otherwise point stays null,
                    // which later keeps the origin's point as it is.
                    this.point = origin.Point.HasValue;
                }

                if (origin.InFileNode.HasValue)
                {
                    this.inFileNode.Value = origin.InFileNode.Value;
                }

                if (origin.InModOrHoldFreeNode.HasValue)
                {
                    this.inModOrHoldFreeNode.Value = origin.InModOrHoldFreeNode.Value;
                }

                // Sequences are taken by reference; their SequenceBuilders are made only if
                // PartsBuilder or ApplyNodeBuilder is read.
                this.parts = origin.Parts;
                this.applyNode = origin.ApplyNode;
            }
        }

        public override int TypeId => TdsConstants.CommonImport;

        public bool? Point
        {
            get { return point; }
            set
            {
                point = value;
                // Marks the builder as changed.
                SetModified();
            }
        }

        public TdsCommonImportInFile InFileNode
        {
            get { return this.inFileNode.Value; }
            set { this.inFileNode.SetValue(value, this); }
        }

        public TBuilder GetInFileNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdsCommonImportInFile where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref this.inFileNode);
        }

        public TdsCommonImportInFile.Builder GetInFileNodeBuilder() =>
            GetInFileNodeBuilder<TdsCommonImportInFile, TdsCommonImportInFile.Builder>(TdsCommonImportInFile.Factory);

        public void SetInFileNodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsCommonImportInFile
        {
            this.inFileNode.SetBuilder(builder, this);
        }

        public MemberProxy<TdsCommonImportInFile> GetInFileNodeSlot()
        {
            // Gives ref access to the inFileNode member so callers can read or replace it through
            // the proxy.
            return CreateMemberProxy(this, static builder => ref builder.inFileNode);
        }

        public TdsCommonImportInModOrHoldFree InModOrHoldFreeNode
        {
            get { return this.inModOrHoldFreeNode.Value; }
            set { this.inModOrHoldFreeNode.SetValue(value, this); }
        }

        public TBuilder GetInModOrHoldFreeNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdsCommonImportInModOrHoldFree where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref this.inModOrHoldFreeNode);
        }

        public void SetInModOrHoldFreeNodeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdsCommonImportInModOrHoldFree
        {
            this.inModOrHoldFreeNode.SetBuilder(builder, this);
        }

        public MemberProxy<TdsCommonImportInModOrHoldFree> GetInModOrHoldFreeNodeSlot()
        {
            return CreateMemberProxy(this, static builder => ref builder.inModOrHoldFreeNode);
        }

        public SequenceBuilder<TdsCommonImportPart> PartsBuilder
        {
            // Built from whatever parts holds at first access; once it exists, BuildImpl prefers
            // its result over parts.
            get { return partsBuilder ?? (partsBuilder = this.CreateSequenceBuilder(parts)); }
        }

        public Sequence<TdsCommonImportPart> Parts
        {
            get { return parts; }
            set
            {
                parts = value;
                SetModified();
                // Drops any existing parts builder so the sequence just assigned is the one
                // BuildImpl uses, rather than an older builder's contents.
                partsBuilder = null;
            }
        }

        public SequenceBuilder<TdsCommonImportApply> ApplyNodeBuilder
        {
            get { return applyNodeBuilder ?? (applyNodeBuilder = this.CreateSequenceBuilder(applyNode)); }
        }

        public Sequence<TdsCommonImportApply> ApplyNode
        {
            get { return applyNode; }
            set
            {
                applyNode = value;
                SetModified();
                // Drops the old apply builder for the same reason as Parts.
                applyNodeBuilder = null;
            }
        }

        /// <summary>
        /// For each member a nested builder, if present, wins over the stored value; for example,
        /// after GetInFileNodeBuilder() is called, its Build() result replaces inFileNode.Value.
        /// </summary>
        protected override TdsCommonImport BuildImpl()
        {
            if (Origin != null)
            {
                // Passes both optional members explicitly, so the copy takes the builder's values,
                // seeded from the origin in the constructor, rather than falling back to the
                // origin's own.
                return Origin.Copy(point, Option.New(inFileNode.Builder?.Build() ?? inFileNode.Value),
                    Option.New(inModOrHoldFreeNode.Builder?.Build() ?? inModOrHoldFreeNode.Value),
                    partsBuilder?.Build() ?? parts,
                    applyNodeBuilder?.Build() ?? applyNode,
                    CopyTrackerToken);
            }

            try
            {
                // No Import argument is passed on this path, and builder comments are forwarded.
                return TdsEmit.Instance.CommonImport(point,
                    inFileNode.Builder?.Build() ?? inFileNode.Value,
                    inModOrHoldFreeNode.Builder?.Build() ?? inModOrHoldFreeNode.Value,
                    partsBuilder?.Build() ?? parts,
                    applyNodeBuilder?.Build() ?? applyNode,
                    base.Comments);
            }
            catch (ArgumentNullException e)
            {
                // Turns the null-argument failure from TdsEmit into the builder's missing-member
                // exception.
                throw GetMissingMemberException(e);
            }
        }
    }

    #endregion
}
