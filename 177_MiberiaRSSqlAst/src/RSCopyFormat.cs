/*
 * Represents a format clause node, usable as an IRSCopyOption, made of an optional FORMAT keyword,
 * an optional AS keyword, a required data file type format and an optional literal argument.
 * FormatType is the only member that is null-checked; the keywords and the argument are Option
 * values that may be empty. Construction, slot access, copying, replacement and serialization all
 * follow one child order: Format, Aas, FormatType, Argument. The nested Builder records the
 * keywords as nullable flags and the format type as a member that can hold either a node or a
 * nested builder. It then builds either by copying an origin node or by calling RSEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
/// <summary>
/// Definition of Ast RS copy format node.
/// </summary>
public class RSCopyFormat
	: RSCompound, IRSCopyOption
{
    public readonly Option<SqlKeyword> Format;
    public readonly Option<SqlKeyword> Aas;
    public readonly RSDataFileTypeFormat FormatType;
    public readonly Option<SqlLiteral> Argument;    

    /// <summary>
    /// Name of the associated textual tag for this node class.
    /// </summary>
    public new const string NodeName = "CopyFormat";

	private static NodeFactory factory;
	/// <summary>
	/// Returned as the Serializer Key for this node type.
	/// </summary>
	private const long uniqueKey = 639276723832735498L;

	[ExcludeFromCodeCoverage] 
	private static bool MemberValidation(RSDataFileTypeFormat formatType)
    {
		// Only FormatType can be rejected; an empty Option for a keyword or for the argument is
		// valid input.
		var message = formatType == null ? "FormatType" : null;
		if (message != null)
		    throw new ArgumentNullException(message, "RSCopyFormat must not contain null members.");
		return true; 
    }

	// __filler is something randomly chosen, to avoid clashing with regular constructor
	[ExcludeFromCodeCoverage]
	internal RSCopyFormat(Option<SqlKeyword> format, Option<SqlKeyword> aas, RSDataFileTypeFormat formatType, Option<SqlLiteral> argument) : this(MemberValidation(formatType) ? format : default, aas, formatType, argument, 0) { }

	/// <summary>
	/// Applies the same check as the previous overload, but forwards the location by reference to
	/// the base constructor with isError false.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal RSCopyFormat(Option<SqlKeyword> format, Option<SqlKeyword> aas, RSDataFileTypeFormat formatType, Option<SqlLiteral> argument, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(formatType) ? format : default, aas, formatType, argument) { }

	[ExcludeFromCodeCoverage]
	protected RSCopyFormat(Option<SqlKeyword> format, Option<SqlKeyword> aas, RSDataFileTypeFormat formatType, Option<SqlLiteral> argument, int __filler)
        : base(0)
    {
        // Assigned without checks; the Serializer's CreateObject reaches this constructor through
        // the filler overload and so skips MemberValidation.
        this.Format = format;
        this.Aas = aas;
        this.FormatType = formatType;
        this.Argument = argument;
    }

	[ExcludeFromCodeCoverage]
	protected RSCopyFormat(ref LocationInfo locationInfo, Option<SqlKeyword> format, Option<SqlKeyword> aas, RSDataFileTypeFormat formatType, Option<SqlLiteral> argument)
        : base(ref locationInfo, false)
    {
        this.Format = format;
        this.Aas = aas;
        this.FormatType = formatType;
        this.Argument = argument;
    }

	[ExcludeFromCodeCoverage]
	protected RSCopyFormat(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

	[ExcludeFromCodeCoverage]
	protected internal RSCopyFormat(Sequence<PlainAtom> text)
        : base(text)
    {
    }

	/// <summary>
	/// Creates an error node at a location; all four members keep their defaults, so FormatType is
	/// null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal RSCopyFormat(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

	[ExcludeFromCodeCoverage]
	protected RSCopyFormat(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage] 
    protected override int AstType 
    { 
        get 
        {
            return RSConstants.CopyFormat;
        }
    }

	[ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Optional members fill the slot through their own Fill, while FormatType is filled
        // directly; the four cases must agree with SlotCount.
        switch (index)
        {
            case 0: return this.Format.Fill(ref slot);
            case 1: return this.Aas.Fill(ref slot);
            case 2: return slot.Fill(this.FormatType);
            case 3: return this.Argument.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

	[ExcludeFromCodeCoverage] 
    protected override int SlotCount 
    { 
        get 
        {
            return 4;
        }
    }

	[ExcludeFromCodeCoverage]
	public static Factory<RSCopyFormat, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }

	[ExcludeFromCodeCoverage]
    public RSCopyFormat Copy(bool? format = null, bool? aas = null, RSDataFileTypeFormat formatType = null, Option<SqlLiteral>? argument = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Each bool? chooses one of three outcomes: null keeps this node's keyword, true inserts
        // the shared Format or Aas keyword, and false makes it empty. For example, Copy(format:
        // false) drops FORMAT and keeps AS, the type and the argument. A null formatType keeps the
        // current type; a null argument keeps the current one, while a supplied empty Option
        // clears it.
        var copy = RSEmit.Instance.CreateCopyFormat(format.HasValue ? format.Value ? (Option<SqlKeyword>) AnsiSql.AST.Keyword.Format : Option.Empty : this.Format, aas.HasValue ? aas.Value ? (Option<SqlKeyword>) AnsiSql.AST.Keyword.Aas : Option.Empty : this.Aas, formatType ?? this.FormatType, argument.HasValue ? argument.Value : this.Argument);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

	[ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every child passes through ctx.Apply, so replacements below this node reach the rebuilt
        // node.
        return RSEmit.Instance.CreateCopyFormat(
			ctx.Apply<SqlKeyword>(this.Format),
			ctx.Apply<SqlKeyword>(this.Aas),
			ctx.Apply<RSDataFileTypeFormat>(this.FormatType),
			ctx.Apply<SqlLiteral>(this.Argument));
    }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<RSCopyFormat, Builder>
    {
		protected override RSCopyFormat CreateErrorNode(ref LocationInfo location)
		{
			return new RSCopyFormat(ref location);
		}
		
		protected override RSCopyFormat CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new RSCopyFormat(text);
		}
		
		public override Builder CreateBuilder(RSCopyFormat node)
		{
			return new Builder(node);
		}
    }

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<RSCopyFormat>
	{
		public override long Key { get { return uniqueKey; } }
		
		protected override void WriteChildren(RSCopyFormat node, SerializerContext ctx)
		{
			// The write order must match the read order in CreateObject.
			node.Format.Serialize(ctx);
			node.Aas.Serialize(ctx);
			ctx.Write<RSDataFileTypeFormat>(node.FormatType);
			node.Argument.Serialize(ctx);
		}

		protected override RSCopyFormat CreateObject(SerializerContext ctx)
		{
			// Arguments are evaluated left to right, so the reads happen in the written order;
			// because the filler constructor is used, a null format type read here is not
			// rejected.
			return new RSCopyFormat(Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (RSDataFileTypeFormat)ctx.Read(), Option<SqlLiteral>.Read(ctx), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<RSCopyFormat>
    {
        /// <summary>
        /// Null means no change from the origin, or an absent keyword when there is no origin; true
        /// or false force the keyword in or out, as Copy interprets these flags.
        /// </summary>
        bool? format;
        bool? aas;
        /// <summary>
        /// Holds either a finished node or a nested builder; GetValue in BuildImpl resolves
        /// whichever one is set.
        /// </summary>
        BaseBuilder.Member<RSDataFileTypeFormat> formatType;
        SqlLiteral argument;

        public Builder(RSCopyFormat origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                if (origin.Format.HasValue)
                {
                    // Set to true only when the origin has the keyword; an absent keyword leaves
                    // null, which Copy reads as keeping the origin's empty value.
                    this.format = origin.Format.HasValue;
                }
                if (origin.Aas.HasValue)
                {
                    this.aas = origin.Aas.HasValue;
                }
                // FormatType is required, so it is always taken from the origin.
                this.formatType.Value = origin.FormatType;
                if (origin.Argument.HasValue)
                {
                    this.argument = origin.Argument.Value;
                }
            }
        }

        public override int TypeId
        {
            get 
            {
                return RSConstants.CopyFormat;
            }
        }

        public bool? Format
        {
            get
            {
                return this.format;
            }
            set
            {
                this.format = value;
                SetModified();
            }
        }

        public bool? Aas
        {
            get
            {
                return this.aas;
            }
            set
            {
                this.aas = value;
                SetModified();
            }
        }

        public RSDataFileTypeFormat FormatType
        {
            get
            {
                return this.formatType.Value; 
            }
            set
            {
                // A null value throws at once instead of failing later in BuildImpl.
                this.formatType.SetValue(value ?? throw new ArgumentNullException("value", "FormatType value can't be null."), this);
            }
        }

        public TBuilder GetFormatTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : RSDataFileTypeFormat
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // The member is passed by reference so GetBuilder can read and update the field in
            // place.
            return GetBuilder(factory, ref this.formatType);
        }

        public void SetFormatTypeBuilder<TNode>(IAstBuilder<TNode> builder) 
			where TNode : RSDataFileTypeFormat
        {
            this.formatType.SetBuilder(builder, this);
        }

        public MemberProxy<RSDataFileTypeFormat> GetFormatTypeSlot()
        {
            // The lambda returns a reference to the field, letting the proxy reach formatType
            // through this builder.
            return CreateMemberProxy(this, b => ref b.formatType);
        }

        public SqlLiteral Argument
        {
            get
            {
                return this.argument;
            }
            set
            {
                this.argument = value;
                SetModified();
            }
        }

        protected override RSCopyFormat BuildImpl()
        {
            if (Origin != null)
            {
                // Flags left null keep the origin's keywords; the format type is resolved from the
                // member, whether it holds a node or a builder.
                return Origin.Copy(this.format, this.aas, this.formatType.GetValue(), this.argument, this.CopyTrackerToken);
            }
            else
            {
                try
                {
                    // Without an origin, RSEmit.CopyFormat receives the format type first,
                    // followed by the raw flags, the argument and Comments.
                    return RSEmit.Instance.CopyFormat(this.formatType.GetValue(), this.format, this.aas, this.argument, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-argument failure, such as one caused by an unset format type, is
                    // rethrown as the builder's missing-member error.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}

}
