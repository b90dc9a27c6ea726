/*
 * Represents a query-logging lock option made of a keyword, an operator and a literal, all three
 * required. Internal constructors check the three members in order, then chain to protected
 * constructors that store them; the filler and error constructors skip the check. GetSlot exposes
 * the children in the order lock, operator, literal, and the serializer writes and reads them in
 * that same order. Copy and the Builder can change only Number. Lock and Assign come from the
 * original node, or from TdEmit.Instance for a new one.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
#nullable disable
public class TdLoggingLockOption : TdBeginQueryLoggingOption
{
    public readonly TdKeyword Lock;
    public readonly SqlOperator Assign;
    public readonly SqlLiteral Number;
    public new const string NodeName = "LoggingLockOption";

    internal TdLoggingLockOption(
      TdKeyword @lock,
      SqlOperator assign,
      SqlLiteral number)
        : this(TdLoggingLockOption.MemberValidation(@lock, assign, number) ? @lock : null, assign, number, 0)
    {
    }

    private static bool MemberValidation(
      TdKeyword @lock,
      SqlOperator assign,
      SqlLiteral number)
    {
        // Checks Lock, then Assign, then Number, and reports only the first null; for example,
        // with Assign and Number both null, the exception names "Assign".
        string paramName = @lock is null ? "Lock" : (assign is null ? "Assign" : (number is null ? "Number" : null));
        if (paramName != null)
            throw new ArgumentNullException(paramName, "TdLoggingLockOption must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused int marks the overload that stores members without validation; CreateObject uses
    /// it.
    /// </summary>
    protected TdLoggingLockOption(
      TdKeyword @lock,
      SqlOperator assign,
      SqlLiteral number,
      int __filler)
        : base(0)
    {
        this.Lock = @lock;
        this.Assign = assign;
        this.Number = number;
    }

    internal TdLoggingLockOption(
      TdKeyword @lock,
      SqlOperator assign,
      SqlLiteral number,
      ref LocationInfo locationInfo)
        : this(ref locationInfo, TdLoggingLockOption.MemberValidation(@lock, assign, number) ? @lock : null, assign, number)
    {
    }

    protected TdLoggingLockOption(
      ref LocationInfo locationInfo,
      TdKeyword @lock,
      SqlOperator assign,
      SqlLiteral number)
        : base(ref locationInfo, false)
    {
        this.Lock = @lock;
        this.Assign = assign;
        this.Number = number;
    }

    /// <summary>
    /// This and the error constructors below leave all three fields null.
    /// </summary>
    protected TdLoggingLockOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    protected internal TdLoggingLockOption(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    protected internal TdLoggingLockOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    protected TdLoggingLockOption(PlainAtom node)
        : base(node)
    {
    }

    protected override int AstType => TdConstants.LoggingLockOption;

    /// <summary>
    /// Indexes 0, 1 and 2 map to Lock, Assign and Number; any other index throws, so SlotCount must
    /// stay at 3.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(this.Lock);
            case 1:
                return slot.Fill(this.Assign);
            case 2:
                return slot.Fill(this.Number);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    protected override int SlotCount => 3;

    public static Factory<TdLoggingLockOption, TdLoggingLockOption.Builder> Factory
    {
        get
        {
            return TdLoggingLockOption.factory ?? (TdLoggingLockOption.factory = new TdLoggingLockOption.NodeFactory());
        }
    }

    /// <summary>
    /// A null number keeps the current Number, so Copy cannot clear it; Lock and Assign are always
    /// reused as they are.
    /// </summary>
    public TdLoggingLockOption Copy(
      SqlLiteral number = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TdLoggingLockOption node = TdEmit.Instance.CreateLoggingLockOption(this.Lock, this.Assign, number != null ? number : this.Number);
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Applies the replacer context to each of the three children and creates a new node from the
    /// results.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateLoggingLockOption(ctx.Apply<TdKeyword>(this.Lock), ctx.Apply<SqlOperator>(this.Assign), ctx.Apply<SqlLiteral>(this.Number));

    private static TdLoggingLockOption.NodeFactory factory;

    private const long uniqueKey = 639276723623771816;

    private class NodeFactory : Factory<TdLoggingLockOption, TdLoggingLockOption.Builder>
    {
        protected override TdLoggingLockOption CreateErrorNode(
          ref LocationInfo location)
        {
            return new TdLoggingLockOption(ref location);
        }

        protected override TdLoggingLockOption CreateErrorNode(
          Sequence<PlainAtom> text)
        {
            return new TdLoggingLockOption(text);
        }

        public override TdLoggingLockOption.Builder CreateBuilder(
          TdLoggingLockOption node)
        {
            return new TdLoggingLockOption.Builder(node);
        }
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : 
        Compound.CompoundSerializer<TdLoggingLockOption>
    {
        public override long Key => TdLoggingLockOption.uniqueKey;

        protected override void WriteChildren(
          TdLoggingLockOption node,
          SerializerContext ctx)
        {
            // Written in slot order; CreateObject must read the three nodes back in exactly this
            // order for the casts to line up.
            ctx.Write<TdKeyword>(node.Lock);
            ctx.Write<SqlOperator>(node.Assign);
            ctx.Write<SqlLiteral>(node.Number);
        }

        protected override TdLoggingLockOption CreateObject(
          SerializerContext ctx)
        {
            // Builds through the filler constructor, so deserialized members are not null-checked.
            return new TdLoggingLockOption((TdKeyword) ctx.Read(), (SqlOperator) ctx.Read(), (SqlLiteral) ctx.Read(), 0);
        }
    }

    public class Builder : CompoundBuilder<TdLoggingLockOption>
    {
        /// <summary>
        /// Starts as the origin's Number, or null for a builder with no origin.
        /// </summary>
        private SqlLiteral number;

        public Builder(TdLoggingLockOption origin = null)
          : base(origin)
        {
            if (origin == null)
                return;
            this.number = origin.Number;
        }

        public override int TypeId => TdConstants.LoggingLockOption;

        public SqlLiteral Number
        {
            get => this.number;
            set
            {
                // Null is refused only when there is no origin, because a new node has no other
                // source for Number; with an origin, null makes Copy keep the existing literal.
                if (this.Origin == null && value == null)
                    throw new ArgumentNullException(nameof(value), "Number value can't be null.");
                this.number = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// With an origin, the node is copied with the chosen Number; otherwise TdEmit builds it
        /// from the number and comments, and an ArgumentNullException from that call becomes the
        /// builder's missing-member exception.
        /// </summary>
        protected override TdLoggingLockOption BuildImpl()
        {
            if (this.Origin != null)
                return this.Origin.Copy(this.number, this.CopyTrackerToken);
            try
            {
                return TdEmit.Instance.LoggingLockOption(this.number, this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
