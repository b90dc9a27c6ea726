/*
 * Represents an option node with three children, a TdKeyword, an SqlOperator and a
 * TdDateformKeyword, which walkers see as slots 0, 1 and 2. Validating constructors reject a null
 * child, while the error constructors create nodes without children. Copy can only swap the last
 * child, whereas Replace rebuilds all three. The exported Serializer writes the three children in
 * slot order and reads them back in the same order. The Builder exposes only the dateform keyword,
 * so the other two children come from the origin or from TdEmit.
 */
namespace Miberia.T12Data.Sql.Ast;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using System;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;


public class TdDateform : TdOption
{
    public const string NodeName = "Dateform";

    #region Data Members
    public readonly TdKeyword Dateform;
    public readonly SqlOperator Equal;
    public readonly TdDateformKeyword DateformKeyword;
    #endregion

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal TdDateform(
        TdKeyword dateform,
        SqlOperator equal,
        TdDateformKeyword dateformKeyword)
        : this(MemberValidation(dateform, equal, dateformKeyword) ? dateform : null!, equal, dateformKeyword, 0)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        TdKeyword dateform,
        SqlOperator equal,
        TdDateformKeyword dateformKeyword)
    {
        // Checks the members in order and reports only the first null one. For example, with equal
        // and dateformKeyword both null, the exception names Equal. A null dateform is reported
        // under NodeName.
        var nullMember = dateform == null ? NodeName
            : equal == null ? nameof(Equal)
            : dateformKeyword == null ? nameof(DateformKeyword)
            : null;
        if (nullMember != null)
        {
            throw new System.ArgumentNullException(nullMember,
                $"{nameof(TdDateform)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Stores the three children without checks. The Serializer uses this overload, so values read
    /// from a stream skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdDateform(
        TdKeyword dateform,
        SqlOperator equal,
        TdDateformKeyword dateformKeyword, int __filler)
        : base(0)
    {
        this.Dateform = dateform;
        this.Equal = equal;
        this.DateformKeyword = dateformKeyword;
    }
    #endregion

    #region Constructors With Location Info

    /// <summary>
    /// Validates like the plain constructor and also passes the location info to the base
    /// constructor with isError set to false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdDateform(
        TdKeyword dateform,
        SqlOperator equal,
        TdDateformKeyword dateformKeyword,
        ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(dateform, equal, dateformKeyword) ? dateform : null!, equal, dateformKeyword)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected TdDateform(
        ref LocationInfo locationInfo,
        TdKeyword dateform,
        SqlOperator equal,
        TdDateformKeyword dateformKeyword)
        : base(ref locationInfo, false)
    {
        this.Dateform = dateform;
        this.Equal = equal;
        this.DateformKeyword = dateformKeyword;
    }


    /// <summary>
    /// The constructors from here to the end of the region leave all three children unassigned. The
    /// location-only overload passes isError as true, and the text overload wraps raw atoms.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdDateform(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected internal TdDateform(Sequence<PlainAtom> text)
      : base(text)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected internal TdDateform(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        // delegated
    }

    [ExcludeFromCodeCoverage]
    protected TdDateform(PlainAtom node)
        : base(node)
    {
        // delegated
    }


    #endregion

    #region Virtual Behavior

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.Dateform;

    /// <summary>
    /// Index 0 gives Dateform, 1 gives Equal and 2 gives DateformKeyword. Index 3 or higher throws,
    /// which matches a SlotCount of 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.Dateform);
            case 1: return slot.Fill(this.Equal);
            case 2: return slot.Fill(this.DateformKeyword);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    #endregion

    #region Factory

    private static NodeFactory factory;

    /// <summary>
    /// Created on first access and shared afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdDateform, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Supplies error nodes from a location or raw text, and a Builder opened on an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<TdDateform, Builder>
    {
        protected override TdDateform CreateErrorNode(ref LocationInfo location)
          => new(ref location);

        protected override TdDateform CreateErrorNode(Sequence<PlainAtom> text)
          => new(text);

        public override Builder
          CreateBuilder(TdDateform node) => new(node);
    }
    #endregion

    #region Copy Factory

    /// <summary>
    /// Only the dateform keyword can be replaced, because Dateform and Equal are always taken from
    /// this node. Passing null keeps the current keyword. TrackCopy links the copy to this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdDateform Copy(
        TdDateformKeyword dateformKeyword = null!,
        ICopyTrackerTokenSource trackerTokenSource = null!)
    {
        var node = TdEmit.Instance.CreateDateform(this.Dateform, this.Equal, dateformKeyword ?? this.DateformKeyword);
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Unlike Copy, this applies the context to all three children before emitting the new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => TdEmit.Instance.CreateDateform(
                ctx.Apply(Dateform),
                ctx.Apply(Equal),
                ctx.Apply(DateformKeyword));
    #endregion

    #region Serialization

    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723624407069L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: Compound.CompoundSerializer<TdDateform>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The writes follow slot order. CreateObject reads the children in the same order and
        /// casts each one, so changing either side alone would misread the stream.
        /// </summary>
        protected override void WriteChildren(
            TdDateform node,
            SerializerContext ctx)
        {
            ctx.Write(node.Dateform);
            ctx.Write(node.Equal);
            ctx.Write(node.DateformKeyword);
        }

        protected override TdDateform CreateObject(
            SerializerContext ctx)
            => new((TdKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (TdDateformKeyword)ctx.Read(), 0);
    }

    #endregion

    #region Node Builder

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TdDateform>
    {
         private TdDateformKeyword dateformKeyword;

        /// <summary>
        /// When an origin is given, takes its keyword as the starting value.
        /// </summary>
        public Builder(TdDateform origin = null) : base(origin)
        {
            if (this.Origin != null)
            {
                dateformKeyword = this.Origin.DateformKeyword;
            }
        }

        public override int TypeId => TdConstants.Dateform;

        public TdDateformKeyword DateformKeyword
        {
            get => dateformKeyword;
            // Null is rejected only when there is no origin. With an origin, a null keyword makes
            // Copy keep the origin's keyword.
            set
            {
                if (Origin == null && value == null)
                    throw new ArgumentNullException("value", $"{nameof(DateformKeyword)} value can't be null.");

                dateformKeyword = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// With an origin, builds through Copy using the chosen keyword. Without an origin,
        /// TdEmit.Dateform receives only the keyword and the builder's Comments, so no Dateform or
        /// Equal child is supplied by the builder. An ArgumentNullException from that call is
        /// rethrown through GetMissingMemberException.
        /// </summary>
        protected override TdDateform BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(dateformKeyword, CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.Dateform(dateformKeyword, this.Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    #endregion


}
