/*
 * Models the Teradata FALLBACK clause as an immutable tree node with an optional NO keyword, a
 * required FALLBACK keyword and an optional PROTECTION keyword. The internal constructors reject a
 * null Fallback before passing to protected constructors that only store fields. GetSlot, Replace
 * and the Serializer share the child order No, Fallback, Protection. Copy and the Builder treat
 * both optional keywords as nullable flags: true adds the keyword, false removes it and null keeps
 * the current state.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Represents the Teradata NO FALLBACK/FALLBACK specification
/// </summary>
/// <seealso cref="Miberia.T12Data.Sql.Ast.TdOption" />
[global::Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content", true, false), global::Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("[Create Table] NO FALLBACK", true, false)]
public class TdFallbackOption: TdOption
{
	/// <summary>
	/// No and Protection are Option values, so absence is an empty Option rather than null; only
	/// Fallback is checked for null.
	/// </summary>
	public readonly Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> No;
	public readonly TdKeyword Fallback;
	public readonly Zenletia.Common.AST.Option<TdKeyword> Protection;

	public new const string NodeName = "FallbackOption";
	private static NodeFactory factory;

	/// <summary>
	/// Key the Serializer reports for this node type; data written under one key will not map to
	/// this type if the value changes.
	/// </summary>
	private const System.Int64 uniqueKey = 639276723624188238L;
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TdKeyword fallback)
	{
		var memberName = 
			fallback == null ? "Fallback" :
            null;
		if (memberName != null)
			throw new ArgumentNullException(memberName, "TdFallbackOption must not contain null members.");
		return true;
	}
	/// <summary>
	/// MemberValidation throws if Fallback is null. Its true result just routes the given no value
	/// through, so the default branch is never taken.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdFallbackOption(Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> no, TdKeyword fallback, Zenletia.Common.AST.Option<TdKeyword> protection) : this(MemberValidation(fallback) ? no : default, fallback, protection, 0) { }

	[ExcludeFromCodeCoverage]
	internal TdFallbackOption(Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> no, TdKeyword fallback, Zenletia.Common.AST.Option<TdKeyword> protection, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(fallback) ? no : default, fallback, protection) { }

	/// <summary>
	/// Stores members with no checks; the Serializer calls this directly, so deserialized nodes
	/// skip validation.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdFallbackOption(Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> no,TdKeyword fallback,Zenletia.Common.AST.Option<TdKeyword> protection,int __filler):base(0)
	{
		this.No = no;
		this.Fallback = fallback;
		this.Protection = protection;
	}
	[ExcludeFromCodeCoverage]
	protected TdFallbackOption(ref LocationInfo locationInfo,Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> no,TdKeyword fallback,Zenletia.Common.AST.Option<TdKeyword> protection):
			base (ref locationInfo, false)
	{
		this.No = no;
		this.Fallback = fallback;
		this.Protection = protection;
	}
	/// <summary>
	/// These constructors set no members; NodeFactory uses the location-only and text forms for
	/// error nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdFallbackOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
	protected internal TdFallbackOption(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal TdFallbackOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}
	[ExcludeFromCodeCoverage]
	protected TdFallbackOption(PlainAtom node) : base(node) {}
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdConstants.FallbackOption; } }
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Index 0 is No, 1 Fallback and 2 Protection. Any other index throws, which matches
		// SlotCount of 3.
		switch (index)
		{
			case 0: return No.Fill(ref slot);
			case 1: return slot.Fill(this.Fallback);
			case 2: return Protection.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
		}
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 3; } }
	[ExcludeFromCodeCoverage]
	public static Factory<TdFallbackOption, TdFallbackOption.Builder> Factory
		{ get { return factory ?? (factory = new NodeFactory()); } }

	/// <summary>
	/// Creates a copy of the current object and tracks it in the copy tracker.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdFallbackOption Copy(
		bool? no = null,
		bool? protection = null,
		Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// For example, Copy(no: true) on a FALLBACK node gives NO FALLBACK, Copy(protection:
		// false) removes PROTECTION, and omitted arguments keep the current Options. Fallback is
		// reused from this node as is.
		var result = TdEmit.Instance.CreateFallbackOption(
			no.HasValue ? (no.Value ? Option.New<global::Miberia.AnsiSql.AST.SqlKeyword>((global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.No) : Option.Empty) : No,
			this.Fallback,
			protection.HasValue ? (protection.Value ? Option.New<TdKeyword>((TdKeyword)Keyword.Protection) : Option.Empty) : Protection);
		base.TrackCopy(result, trackerTokenSource);
		return result;
	}
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Passes each child through the replacer context in slot order, so unlike Copy it can also
		// replace Fallback.
		return TdEmit.Instance.CreateFallbackOption(
			ctx.Apply(No),
			ctx.Apply(Fallback),
			ctx.Apply(Protection));
	}
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdFallbackOption, TdFallbackOption.Builder>
	{
		protected override TdFallbackOption CreateErrorNode(ref LocationInfo location)
			{ return new TdFallbackOption(ref location); }
		protected override TdFallbackOption CreateErrorNode(Sequence<PlainAtom> text)
			{ return new TdFallbackOption(text); }
		public override Builder CreateBuilder(TdFallbackOption node)
			{ return new Builder(node); }
	}
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TdFallbackOption>
	{
		public override long Key { get { return uniqueKey; } }

		/// <summary>
		/// CreateObject reads by position, so this write order must stay identical to its read
		/// order.
		/// </summary>
		protected override void WriteChildren(TdFallbackOption node, SerializerContext ctx)
		{
			node.No.Serialize(ctx);
			ctx.Write(node.Fallback);
			node.Protection.Serialize(ctx);
		}
		protected override TdFallbackOption CreateObject(SerializerContext ctx)
		{
			return new TdFallbackOption(Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),((TdKeyword)ctx.Read()),Option<TdKeyword>.Read(ctx),0);
		}
	}
	[ExcludeFromCodeCoverage]
	public class Builder:Zenletia.Common.AST.CompoundBuilder<TdFallbackOption>
	{
		private bool? no;
		private bool? protection;

		public Builder(TdFallbackOption origin = null):
			base(origin)
		{
			if (origin != null)
			{
				// A present keyword becomes true, while an absent one leaves the flag null rather
				// than false, so building from the origin keeps its empty Option.
				if (origin.No.HasValue)
					no = origin.No.HasValue;
				if (origin.Protection.HasValue)
					protection = origin.Protection.HasValue;
			}
		}

		public override int TypeId { get { return TdConstants.FallbackOption; } }
		public bool? No
		{
			get
				{ return no; }
			set
				{ no = value; SetModified(); }
		}
		public bool? Protection
		{
			get
				{ return protection; }
			set
				{ protection = value; SetModified(); }
		}

		/// <summary>
		/// With an origin, flags that were never set keep the origin's state through Copy. Without
		/// one, TdEmit receives the raw nullable flags and comments, and a missing-member
		/// ArgumentNullException is converted by GetMissingMemberException.
		/// </summary>
		protected override TdFallbackOption BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(
					no: no,
					protection: protection,
					trackerTokenSource: CopyTrackerToken);
			}
			try
			{
				return TdEmit.Instance.FallbackOption(
					no,
					protection,
					Comments);
			}
			catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
		}
	}
}
