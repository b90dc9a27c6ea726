/*
 * Represents a query-logging option made of one required logging-option keyword node, and supplies
 * construction, slot access, copying, replacement, serialization and a builder for it. Internal
 * constructors reject a null Value, then chain to protected constructors that store it; the filler
 * and error constructors do no check. Copy and the Builder work with the keyword's
 * LoggingOptionKeyword value rather than with the node. When a value is given, they rebuild the
 * keyword node through TdEmit.Instance.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
#nullable disable
public class TdLoggingKeywordOption : TdBeginQueryLoggingOption
{
    public readonly TdLoggingOptionKeyword Value;
    public new const string NodeName = "LoggingKeywordOption";

    /// <summary>
    /// MemberValidation runs inside the initializer and either throws or returns true, so value
    /// passes through unchanged.
    /// </summary>
    internal TdLoggingKeywordOption(TdLoggingOptionKeyword value)
        : this(TdLoggingKeywordOption.MemberValidation(value) ? value : null, 0)
    {
    }

    /// <summary>
    /// Throws ArgumentNullException naming "Value" when the keyword is null; otherwise it returns
    /// true so it can sit inside a conditional.
    /// </summary>
    private static bool MemberValidation(TdLoggingOptionKeyword value)
    {
        string paramName = value is null ? "Value" : null;
        if (paramName != null)
            throw new ArgumentNullException(paramName, "TdLoggingKeywordOption must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused int sets this unchecked overload apart from the internal one-parameter
    /// constructor; CreateObject relies on it.
    /// </summary>
    protected TdLoggingKeywordOption(
        TdLoggingOptionKeyword value,
        int __filler)
        : base(0)
    {
        this.Value = value;
    }

    internal TdLoggingKeywordOption(TdLoggingOptionKeyword value, ref LocationInfo locationInfo)
        : this(ref locationInfo, TdLoggingKeywordOption.MemberValidation(value) ? value : null)
    {
    }

    protected TdLoggingKeywordOption(
        ref LocationInfo locationInfo,
        TdLoggingOptionKeyword value)
        : base(ref locationInfo, false)
    {
        this.Value = value;
    }

    /// <summary>
    /// This and the error constructors below leave Value null.
    /// </summary>
    protected TdLoggingKeywordOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    protected internal TdLoggingKeywordOption(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    protected internal TdLoggingKeywordOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    protected TdLoggingKeywordOption(PlainAtom node)
        : base(node)
    {
    }

    protected override int AstType => TdConstants.LoggingKeywordOption;

    /// <summary>
    /// The single child is at index 0; any other index throws, which matches a SlotCount of 1.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(this.Value);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    protected override int SlotCount => 1;

    public static Factory<TdLoggingKeywordOption, TdLoggingKeywordOption.Builder> Factory
    {
        get
        {
            return TdLoggingKeywordOption.factory ?? (TdLoggingKeywordOption.factory = new TdLoggingKeywordOption.NodeFactory());
        }
    }

    /// <summary>
    /// When a value is given, a new keyword node is made from it with default comments, so comments
    /// on the old keyword node are not carried over; without a value, the existing node is reused.
    /// </summary>
    public TdLoggingKeywordOption Copy(
        LoggingOptionKeyword? value = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TdLoggingKeywordOption node = TdEmit.Instance.CreateLoggingKeywordOption(value.HasValue ? TdEmit.Instance.LoggingOptionKeyword(value.Value, default(Comments)) : this.Value);
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Applies the replacer context to the keyword child and creates a new node from the result.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateLoggingKeywordOption(ctx.Apply<TdLoggingOptionKeyword>(this.Value));

    private static TdLoggingKeywordOption.NodeFactory factory;

    private const long uniqueKey = 639276723623770316;

    private class NodeFactory : Factory<TdLoggingKeywordOption, TdLoggingKeywordOption.Builder>
    {
        protected override TdLoggingKeywordOption CreateErrorNode(
            ref LocationInfo location)
        {
            return new TdLoggingKeywordOption(ref location);
        }

        protected override TdLoggingKeywordOption CreateErrorNode(
            Sequence<PlainAtom> text)
        {
            return new TdLoggingKeywordOption(text);
        }

        public override TdLoggingKeywordOption.Builder CreateBuilder(
            TdLoggingKeywordOption node)
        {
            return new TdLoggingKeywordOption.Builder(node);
        }
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : 
        Compound.CompoundSerializer<TdLoggingKeywordOption>
    {
        public override long Key => TdLoggingKeywordOption.uniqueKey;

        protected override void WriteChildren(
          TdLoggingKeywordOption node,
          SerializerContext ctx)
            => ctx.Write<TdLoggingOptionKeyword>(node.Value);

        protected override TdLoggingKeywordOption CreateObject(
            SerializerContext ctx)
        {
            // Reads one node and casts it, so the stream must hold a TdLoggingOptionKeyword at
            // this position; MemberValidation is not run on it.
            return new TdLoggingKeywordOption((TdLoggingOptionKeyword) ctx.Read(), 0);
        }
    }

    public class Builder : CompoundBuilder<TdLoggingKeywordOption>
    {
        /// <summary>
        /// Holds the keyword as a value rather than a node; without an origin, it keeps its type's
        /// default until Value is set.
        /// </summary>
        private LoggingOptionKeyword value;

        public Builder(TdLoggingKeywordOption origin = null)
          : base(origin)
        {
            if (origin == null)
                return;
            // Stores the origin keyword's Kind as a LoggingOptionKeyword, so an unedited builder
            // describes the same keyword.
            this.value = (LoggingOptionKeyword) origin.Value.Kind;
        }

        public override int TypeId => TdConstants.LoggingKeywordOption;

        public LoggingOptionKeyword Value
        {
            get => this.value;
            set
            {
                this.value = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// With an origin, the value is always passed to Copy as present, so even an unmodified
        /// build creates a new keyword node; without an origin, TdEmit creates the node from the
        /// value and comments, and an ArgumentNullException becomes the builder's missing-member
        /// exception.
        /// </summary>
        protected override TdLoggingKeywordOption BuildImpl()
        {
            if (this.Origin != null)
                return this.Origin.Copy(new LoggingOptionKeyword?(this.value), this.CopyTrackerToken);
            try
            {
                return TdEmit.Instance.LoggingKeywordOption(this.value, this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
