/*
 * Represents the RENAME PARTITION action of an ALTER TABLE statement as an immutable syntax node
 * with four children: the source partition clause, the RENAME and TO keywords, and the target
 * partition clause. The internal constructors reject null children. The protected constructors,
 * used by serialization and error recovery, skip that check. GetSlot exposes the children in
 * source order, and the nested Serializer writes and reads them in that same order. The nested
 * Builder edits only the two partition clauses and builds a new node, either by copying an origin
 * node or through SparkEmit.
 */
namespace Miberia.Spark.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Hv.Sql;
using Miberia.Hv.Sql.Ast;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[Category("DDL Content", true, false)]
[GrammarElement("RENAME PARTITION", true, false)]
public class SparkRenamePartition : global::Miberia.AnsiSql.AST.SqlAlterTableAction
{
    /// <summary>
    /// Partition being renamed, held in slot 0. Constructors that take no children leave it null.
    /// </summary>
    public readonly HvPartitionClause FromPartition;

    /// <summary>
    /// Keyword tokens in slots 1 and 2. Copy and the Builder carry them over unchanged from the
    /// existing node.
    /// </summary>
    public readonly global::Miberia.AnsiSql.AST.SqlKeyword Rename;

    public readonly global::Miberia.AnsiSql.AST.SqlKeyword To;

    public readonly HvPartitionClause ToPartition;

    public const string NodeName = "RenamePartition";

    /// <summary>
    /// Every constructor reads this as a discard. The static constructor fills it from
    /// SparkLanguageServices.InitToken, so that type is accessed before any node of this type is
    /// constructed.
    /// </summary>
    private static readonly Nil InitToken;

    static SparkRenamePartition()
    {
        InitToken = SparkLanguageServices.InitToken;
    }

    /// <summary>
    /// MemberValidation runs inside the argument list, so a null child throws before the chained
    /// constructor runs. Because it either throws or returns true, fromPartition passes through
    /// unchanged. The int argument only selects the protected overload that passes default(int) to
    /// the base.
    /// </summary>
    internal SparkRenamePartition(HvPartitionClause fromPartition, global::Miberia.AnsiSql.AST.SqlKeyword rename, global::Miberia.AnsiSql.AST.SqlKeyword to, HvPartitionClause toPartition) : this(
            MemberValidation(fromPartition, rename, to, toPartition) ? fromPartition : default,
            rename,
            to,
            toPartition,
            default(int)) { }
    /// <summary>
    /// Checks the children in declaration order and reports the first null one by name. For
    /// example, with fromPartition and rename non-null and to null, the ArgumentNullException has
    /// ParamName "To", even if toPartition is also null.
    /// </summary>
    private static bool MemberValidation(HvPartitionClause fromPartition, global::Miberia.AnsiSql.AST.SqlKeyword rename, global::Miberia.AnsiSql.AST.SqlKeyword to, HvPartitionClause toPartition)
    {
        string paramName = fromPartition is null ? "FromPartition" :
            rename is null ? "Rename" :
            to is null ? "To" :
            toPartition is null ? "ToPartition" :
            null;
        if (paramName != null) {
            throw new ArgumentNullException(paramName, "SparkRenamePartition must not contain null members.");
        }
        return true;
    }
    /// <summary>
    /// Assigns children with no null check. The serializer's CreateObject calls this constructor,
    /// so deserialized nodes are not validated.
    /// </summary>
    protected SparkRenamePartition(HvPartitionClause fromPartition, global::Miberia.AnsiSql.AST.SqlKeyword rename, global::Miberia.AnsiSql.AST.SqlKeyword to, HvPartitionClause toPartition, int __filler)
        : base(default(int))
    {
        _ = InitToken;
        FromPartition = fromPartition;
        Rename = rename;
        To = to;
        ToPartition = toPartition;
    }

    internal SparkRenamePartition(HvPartitionClause fromPartition, global::Miberia.AnsiSql.AST.SqlKeyword rename, global::Miberia.AnsiSql.AST.SqlKeyword to, HvPartitionClause toPartition, ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(fromPartition, rename, to, toPartition) ? fromPartition : default,
            rename,
            to,
            toPartition) { }
    protected SparkRenamePartition(ref LocationInfo locationInfo, HvPartitionClause fromPartition, global::Miberia.AnsiSql.AST.SqlKeyword rename, global::Miberia.AnsiSql.AST.SqlKeyword to, HvPartitionClause toPartition) : base(ref locationInfo, false)
    {
        _ = InitToken;
        FromPartition = fromPartition;
        Rename = rename;
        To = to;
        ToPartition = toPartition;
    }

    /// <summary>
    /// The constructors from here down take a location, raw text or an atom and assign no children,
    /// so all four fields stay null.
    /// </summary>
    protected SparkRenamePartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
    protected internal SparkRenamePartition(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
    protected internal SparkRenamePartition(ref LocationInfo locationInfo) : base(
            ref locationInfo,
            true) { _ = InitToken; }
    protected SparkRenamePartition(PlainAtom node) : base(node) { _ = InitToken; }
    protected override int AstType
    {
        get { return SparkConstants.RenamePartition; }
    }
    /// <summary>
    /// Maps indexes to children in source order, from 0 for FromPartition to 3 for ToPartition,
    /// matching SlotCount. Any other index, negative ones included, throws ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index) {
            case 0:
                return slot.Fill(FromPartition);
            case 1:
                return slot.Fill(Rename);
            case 2:
                return slot.Fill(To);
            case 3:
                return slot.Fill(ToPartition);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }
    protected override int SlotCount
    {
        get { return 4; }
    }
    private static Factory<SparkRenamePartition, Builder> factory;
    public static Factory<SparkRenamePartition, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// A null argument means keep the current partition, so a clause cannot be cleared this way.
    /// For example, Copy(toPartition: p) keeps FromPartition, Rename and To and uses p as the
    /// target. The copy is then passed to TrackCopy with the optional token source.
    /// </summary>
    public SparkRenamePartition Copy(HvPartitionClause fromPartition = null, HvPartitionClause toPartition = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SparkRenamePartition copy = SparkEmit.Instance.CreateRenamePartition(fromPartition ?? FromPartition, Rename, To, toPartition ?? ToPartition);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    /// <summary>
    /// Unlike Copy, passes every child through ctx.Apply, keywords included, so a replacement can
    /// change any of the four slots.
    /// </summary>
    protected override global::Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
        return SparkEmit.Instance.CreateRenamePartition(ctx.Apply<HvPartitionClause>(FromPartition), ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(Rename), ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(To), ctx.Apply<HvPartitionClause>(ToPartition));
    }
    public override LanguageServices Services
    {
        get { return SparkLanguageServices.Instance; }
    }
    private class NodeFactory : Factory<SparkRenamePartition, Builder>
    {
        protected override SparkRenamePartition CreateErrorNode(ref LocationInfo location)
        {
            return new SparkRenamePartition(ref location);
        }

        protected override SparkRenamePartition CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SparkRenamePartition(text);
        }

        public override Builder CreateBuilder(SparkRenamePartition node)
        {
            return new Builder(node);
        }

    }
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SparkRenamePartition>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }
        const long uniqueKey = 639276723765206004L;
        /// <summary>
        /// Writes the children in slot order. CreateObject must read them back in exactly this
        /// order and with the matching casts.
        /// </summary>
        protected override void WriteChildren(SparkRenamePartition node, SerializerContext ctx)
        {
            ctx.Write(node.FromPartition);
            ctx.Write(node.Rename);
            ctx.Write(node.To);
            ctx.Write(node.ToPartition);
        }
        protected override SparkRenamePartition CreateObject(SerializerContext ctx)
        {
            return new SparkRenamePartition((HvPartitionClause)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (HvPartitionClause)ctx.Read(), default(int));
        }
    }
    /// <summary>
    /// Exposes only the two partition clauses. Each can hold a finished value or a nested builder.
    /// The keywords come from the origin node or from SparkEmit.RenamePartition, which takes no
    /// keyword arguments.
    /// </summary>
    public class Builder : CompoundBuilder<SparkRenamePartition>
    {
        #region Members and properties
        private Member<HvPartitionClause> fromPartition;
        public HvPartitionClause FromPartition
        {
            get { return fromPartition.Value; }
            set
            {
                // Rejects null immediately, so a member can be left empty only by never assigning
                // it.
                fromPartition.SetValue(value ?? throw new ArgumentNullException("value", "FromPartition value can't be null."), this);
                return;
            }
        }
        /// <summary>
        /// Gets or creates a nested builder for the source clause through the given factory. In
        /// BuildImpl a nested builder's result takes precedence over the plain value.
        /// </summary>
        public TBuilder GetFromPartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvPartitionClause where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<HvPartitionClause, TNode, TBuilder>(factory, ref fromPartition);
        }
        public HvPartitionClause.Builder GetFromPartitionBuilder()
        {
            return GetFromPartitionBuilder(HvPartitionClause.Factory);
        }
        public void SetFromPartitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvPartitionClause
        {
            fromPartition.SetBuilder(builder, this);
            return;
        }
        public MemberProxy<HvPartitionClause> GetFromPartitionSlot()
        {
            return CreateMemberProxy<SparkRenamePartition.Builder, HvPartitionClause>(this, static (SparkRenamePartition.Builder builder) => ref builder.fromPartition);
        }

        private Member<HvPartitionClause> toPartition;
        public HvPartitionClause ToPartition
        {
            get { return toPartition.Value; }
            set
            {
                toPartition.SetValue(value ?? throw new ArgumentNullException("value", "ToPartition value can't be null."), this);
                return;
            }
        }
        public TBuilder GetToPartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvPartitionClause where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<HvPartitionClause, TNode, TBuilder>(factory, ref toPartition);
        }
        public HvPartitionClause.Builder GetToPartitionBuilder()
        {
            return GetToPartitionBuilder(HvPartitionClause.Factory);
        }
        public void SetToPartitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvPartitionClause
        {
            toPartition.SetBuilder(builder, this);
            return;
        }
        public MemberProxy<HvPartitionClause> GetToPartitionSlot()
        {
            return CreateMemberProxy<SparkRenamePartition.Builder, HvPartitionClause>(this, static (SparkRenamePartition.Builder builder) => ref builder.toPartition);
        }

        #endregion
        /// <summary>
        /// When an origin is given, starts from its partition clauses. The origin also makes
        /// BuildImpl copy it instead of creating a fresh node.
        /// </summary>
        public Builder(SparkRenamePartition origin = null)
            : base(origin)
        {
            if (origin is not null) {
                fromPartition.Value = origin.FromPartition;
                toPartition.Value = origin.ToPartition;
            }
        }
        public override int TypeId
        {
            get { return SparkConstants.RenamePartition; }
        }
        /// <summary>
        /// For each clause, a nested builder's result wins over the stored value. With an origin,
        /// Copy keeps the origin's keywords, and a null clause falls back to the origin's. Without
        /// an origin, SparkEmit builds the node with the builder's Comments, and an
        /// ArgumentNullException from an unset clause becomes the builder's missing-member
        /// exception.
        /// </summary>
        protected override SparkRenamePartition BuildImpl()
        {
            if (this.Origin != null) {
                return Origin.Copy(fromPartition.Builder?.Build() ?? fromPartition.Value, toPartition.Builder?.Build() ?? toPartition.Value, this.CopyTrackerToken);
            }
            try {
                return SparkEmit.Instance.RenamePartition(fromPartition.Builder?.Build() ?? fromPartition.Value, toPartition.Builder?.Build() ?? toPartition.Value, Comments);
            }
            catch (ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
}
