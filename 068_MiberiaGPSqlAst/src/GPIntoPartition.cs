using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast;

/// <summary>
///   Node class for &lt;IntoPartition&gt; structures of GP dialect of Abstract Syntax Tree.
/// </summary>
public class GPIntoPartition
    : GPCompound
{
    /// <summary>
    ///   Member property which stores the '<c>Into</c>' child of the node.
    /// </summary>
    public readonly SqlKeyword Into;

    /// <summary>
    ///   Member property which stores the '<c>Lpar</c>' child of the node.
    /// </summary>
    public readonly SqlPunctuator Lpar;

    /// <summary>
    ///   Member property which stores the '<c>PartitionName</c>' child of the node.
    /// </summary>
    public readonly GPPartitionName PartitionName;

    /// <summary>
    ///   Member property which stores the '<c>Comma</c>' child of the node.
    /// </summary>
    public readonly SqlPunctuator Comma;

    /// <summary>
    ///   Member property which stores the '<c>PartitionName2</c>' child of the node.
    /// </summary>
    public readonly GPPartitionName PartitionName2;

    /// <summary>
    ///   Member property which stores the '<c>Rpar</c>' child of the node.
    /// </summary>
    public readonly SqlPunctuator Rpar;

    /// <summary>
    ///   Constant string giving the XML node name for the node.
    /// </summary>
    public const string NodeName = "IntoPartition";

    /// <summary>
    /// Created on first access to Factory and then reused; the lazy check is not locked, so
    /// concurrent first calls may each create a NodeFactory.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Identifies GPIntoPartition nodes in serialized data. It must stay stable and differ from
    /// every other node key.
    /// </summary>
    private const long uniqueKey = 639276723827963583L;

    /// <summary>
    ///   Internal constructor for new nodes.
    /// </summary>
    internal GPIntoPartition(SqlKeyword into, SqlPunctuator lpar, GPPartitionName partitionName, SqlPunctuator comma, GPPartitionName partitionName2, SqlPunctuator rpar)
        : this(MemberValidation(into, lpar, partitionName, comma, partitionName2, rpar) ? into : null, lpar, partitionName, comma, partitionName2, rpar, 0)
    {
    }

    /// <summary>
    /// Always returns true or throws. Arguments are checked in parameter order, and only the first
    /// null one is named in the exception. It is called inside the chained constructor call so
    /// validation runs before any field is set.
    /// </summary>
    private static bool MemberValidation(SqlKeyword into, SqlPunctuator lpar, GPPartitionName partitionName, SqlPunctuator comma, GPPartitionName partitionName2, SqlPunctuator rpar)
    {
        var arg = into == null ? nameof(Into)
                  : lpar == null ? nameof(Lpar)
                  : partitionName == null ? nameof(PartitionName)
                  : comma == null ? nameof(Comma)
                  : partitionName2 == null ? nameof(PartitionName2)
                  : rpar == null ? nameof(Rpar)
                  : null;
        if (arg != null)
        {
            throw new System.ArgumentNullException(arg, "GPIntoPartition must not contain null members.");
        }

        return true;
    }

    /// <summary>
    ///   Protected constructor for updated nodes.
    /// </summary>
    protected GPIntoPartition(SqlKeyword into, SqlPunctuator lpar, GPPartitionName partitionName, SqlPunctuator comma, GPPartitionName partitionName2, SqlPunctuator rpar, int _filler)
        : base(0)
    {
        this.Into = into;
        this.Lpar = lpar;
        this.PartitionName = partitionName;
        this.Comma = comma;
        this.PartitionName2 = partitionName2;
        this.Rpar = rpar;
    }

    /// <summary>
    ///   Factory for existing nodes.
    /// </summary>
    internal GPIntoPartition(SqlKeyword into, SqlPunctuator lpar, GPPartitionName partitionName, SqlPunctuator comma, GPPartitionName partitionName2, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(into, lpar, partitionName, comma, partitionName2, rpar) ? into : null, lpar, partitionName, comma, partitionName2, rpar)
    {
    }

    /// <summary>
    ///   Factory for existing nodes with known location.
    /// </summary>
    protected GPIntoPartition(ref LocationInfo locationInfo, SqlKeyword into, SqlPunctuator lpar, GPPartitionName partitionName, SqlPunctuator comma, GPPartitionName partitionName2, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
        this.Into = into;
        this.Lpar = lpar;
        this.PartitionName = partitionName;
        this.Comma = comma;
        this.PartitionName2 = partitionName2;
        this.Rpar = rpar;
    }

    /// <summary>
    ///   Empty constructor.
    /// </summary>
    protected GPIntoPartition(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    ///   Factory for invalid nodes.
    /// </summary>
    protected internal GPIntoPartition(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    ///   Factory for invalid nodes.
    /// </summary>
    protected internal GPIntoPartition(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    /// <summary>
    ///   Reconstructor.
    /// </summary>
    protected GPIntoPartition(PlainAtom node)
        : base(node)
    {
    }

    /// <summary>
    ///   AST_CLASS property.
    /// </summary>
    protected override int AstType
    {
        get { return GPConstants.IntoPartition; }
    }

    /// <summary>
    ///   Child access method.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order matches the node's text order and must match WriteChildren and CreateObject.
        // If it is reordered, restored nodes end up with members swapped.
        return index switch
               {
                   0 => slot.Fill(this.Into),
                   1 => slot.Fill(this.Lpar),
                   2 => slot.Fill(this.PartitionName),
                   3 => slot.Fill(this.Comma),
                   4 => slot.Fill(this.PartitionName2),
                   5 => slot.Fill(this.Rpar),
                   _ => throw new System.ArgumentException("Index out of bounds"),
               };
    }

    /// <summary>
    ///   SlotCount property.
    /// </summary>
    protected override int SlotCount
    {
        // Must equal the number of cases in GetSlot.
        get { return 6; }
    }

    public static Factory<GPIntoPartition, Builder> Factory
    {
        get { return factory == null ? factory = new NodeFactory() : factory; }
    }

    /// <summary>
    /// Only the two partition names can be replaced; Into, the parentheses and the comma are reused
    /// from this node. A null argument keeps the current value, so neither name can be removed this
    /// way.
    /// </summary>
    public GPIntoPartition Copy(GPPartitionName? partitionName = null, GPPartitionName? partitionName2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = GPEmit.Instance.CreateIntoPartition(Into, Lpar, partitionName ?? PartitionName, Comma, partitionName2 ?? PartitionName2, Rpar);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    ///   Replace method.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every child, including punctuation, goes through the replacer, and a new node is built
        // from the results.
        return GPEmit.Instance.CreateIntoPartition(ctx.Apply(this.Into), ctx.Apply(this.Lpar), ctx.Apply(this.PartitionName), ctx.Apply(this.Comma), ctx.Apply(this.PartitionName2), ctx.Apply(this.Rpar));
    }

    /// <summary>
    /// Node factory class.
    /// </summary>
    private class NodeFactory : Factory<GPIntoPartition, Builder>
    {
        protected override GPIntoPartition CreateErrorNode(ref LocationInfo location)
        {
            return new GPIntoPartition(ref location);
        }

        protected override GPIntoPartition CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new GPIntoPartition(text);
        }

        public override Builder CreateBuilder(GPIntoPartition node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Serializer for the class.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<GPIntoPartition>
    {
        /// <summary>
        ///   Key for <see cref="GPIntoPartition"/> nodes.
        /// </summary>
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        ///   Writes the children of the node.
        /// </summary>
        protected override void WriteChildren(GPIntoPartition node, SerializerContext ctx)
        {
            // Write Into
            ctx.Write(node.Into);

            // Write Lpar
            ctx.Write(node.Lpar);

            // Write PartitionName
            ctx.Write(node.PartitionName);

            // Write Comma
            ctx.Write(node.Comma);

            // Write PartitionName2
            ctx.Write(node.PartitionName2);

            // Write Rpar
            ctx.Write(node.Rpar);
        }

        /// <summary>
        /// Reads children in the written order, as the two-name example shows: slot 2 holds the
        /// first name and slot 4 the second, and swapping those reads would swap them. The filler
        /// constructor skips the null checks.
        /// </summary>
        protected override GPIntoPartition CreateObject(SerializerContext ctx)
        {
            return new GPIntoPartition(
                (SqlKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                (GPPartitionName)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                (GPPartitionName)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                0
                );
        }
    }

    /// <summary>
    ///   The expression builder.
    /// </summary>
    public class Builder : CompoundBuilder<GPIntoPartition>
    {
        public Builder(GPIntoPartition? origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // The two names are set directly rather than through the property setters, so a
                // null name on the origin does not throw here.
                this.partitionName.Value = origin.PartitionName;
                this.partitionName2.Value = origin.PartitionName2;
            }
        }

        public override int TypeId { get { return GPConstants.IntoPartition; } }


        /// <summary>
        ///   Member property to store '<c>PartitionName</c>'.
        /// </summary>
        private Member<GPPartitionName> partitionName;

        public GPPartitionName PartitionName
        {
            get { return this.partitionName.Value; }
            // Null is rejected at once. Because of this, a missing name can only reach BuildImpl
            // if it was never set.
            set { this.partitionName.SetValue(value ?? throw new System.ArgumentNullException("value", "PartitionName value can't be null."), this); }
        }

        public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : GPPartitionName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Gets or creates a nested builder stored in the member, so later edits to that
            // builder are taken into account when GetValue is called at build time.
            return ((IBaseBuilder)this).GetBuilder<GPPartitionName, TNode, TBuilder>(factory, ref this.partitionName);
        }

        public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPPartitionName
        {
            this.partitionName.SetBuilder(builder, this);
        }

        public MemberProxy<GPPartitionName> GetPartitionNameSlot()
        {
            // The lambda returns the field by reference, so the proxy reads and writes this
            // builder's own member rather than a copy of it.
            return CreateMemberProxy(this, static builder => ref builder.partitionName);
        }


        /// <summary>
        ///   Member property to store '<c>PartitionName2</c>'.
        /// </summary>
        private Member<GPPartitionName> partitionName2;

        public GPPartitionName PartitionName2
        {
            get { return this.partitionName2.Value; }
            set { this.partitionName2.SetValue(value ?? throw new System.ArgumentNullException("value", "PartitionName2 value can't be null."), this); }
        }

        public TBuilder GetPartitionName2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : GPPartitionName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<GPPartitionName, TNode, TBuilder>(factory, ref this.partitionName2);
        }

        public void SetPartitionName2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : GPPartitionName
        {
            this.partitionName2.SetBuilder(builder, this);
        }

        public MemberProxy<GPPartitionName> GetPartitionName2Slot()
        {
            return CreateMemberProxy(this, static builder => ref builder.partitionName2);
        }

        protected override GPIntoPartition BuildImpl()
        {
            if (this.Origin != null)
            {
                // With an origin, only the two names can change. GetValue resolves any nested
                // builder into a node before it is passed on.
                return this.Origin.Copy(partitionName.GetValue(), partitionName2.GetValue(), this.CopyTrackerToken);
            }

            try
            {
                // Without an origin, the fixed tokens come from GPEmit; a name that was never set
                // leads to the ArgumentNullException handled below.
                return GPEmit.Instance.IntoPartition(partitionName.GetValue(), partitionName2.GetValue(), this.Comments);
            }
            catch (System.ArgumentNullException argumentNullException)
            {
                throw this.GetMissingMemberException(argumentNullException);
            }
        }
    }
}
