/*
 * Models the Teradata EXTERNAL SECURITY clause as an immutable tree node with two required
 * keywords, an optional privilege, an optional TRUSTED keyword and a required name. The internal
 * constructors check the required members and then pass to protected constructors that only store
 * fields, with or without location info. GetSlot, Replace and the Serializer all use the same
 * child order: External, Security, Privilege, Trusted, Name. Reordering one of them means
 * reordering the others. Copy, Replace and the Builder make new nodes through TdEmit rather than
 * changing this one, since every member field is readonly.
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
/// Represents the Teradata External Security specification for Stored Procedures and Functions 
/// </summary>
/// <seealso cref="Miberia.T12Data.Sql.Ast.TdOption" />
[global::Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("DDL Content", true, false), global::Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("[Create Table] NO FALLBACK", true, false)]
public class TdExternalSecurity: TdOption
{
	public readonly global::Miberia.AnsiSql.AST.SqlKeyword External;
	public readonly global::Miberia.AnsiSql.AST.SqlKeyword Security;
	/// <summary>
	/// Privilege and Trusted are Option values, so an absent member is an empty Option rather than
	/// null; only External, Security and Name are checked for null.
	/// </summary>
	public readonly Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege> Privilege;
	public readonly Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> Trusted;
	public readonly global::Miberia.AnsiSql.AST.SqlName Name;

	public new const string NodeName = "ExternalSecurity";
	private static NodeFactory factory;

	/// <summary>
	/// Key the Serializer reports for this node type; data written under one key will not map to
	/// this type if the value changes.
	/// </summary>
	private const System.Int64 uniqueKey = 639276723624186978L;
	/// <summary>
	/// MemberValidation runs as the chained constructor's first argument, so a null External,
	/// Security or Name throws before any field is set. The ternary's null branch is never reached,
	/// because the method either returns true or throws. The trailing 0 only selects the storing
	/// overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdExternalSecurity(global::Miberia.AnsiSql.AST.SqlKeyword external,global::Miberia.AnsiSql.AST.SqlKeyword security,Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege> privilege,Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> trusted,global::Miberia.AnsiSql.AST.SqlName name):
		this(MemberValidation(external, security, name) ? external : null,security,privilege,trusted,name, 0){}
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword external,global::Miberia.AnsiSql.AST.SqlKeyword security,global::Miberia.AnsiSql.AST.SqlName name)
	{
		// Checks go in declaration order, so when External and Name are both null the exception
		// names External.
		var memberName = 
			external == null ? "External" :
			security == null ? "Security" :
			name == null ? "Name" :
            null;
		if (memberName != null)
			throw new ArgumentNullException(memberName, "TdExternalSecurity must not contain null members.");
		return true;
	}
	/// <summary>
	/// Stores members exactly as given with no null checks; the Serializer calls this directly, so
	/// deserialized nodes bypass MemberValidation.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdExternalSecurity(global::Miberia.AnsiSql.AST.SqlKeyword external,global::Miberia.AnsiSql.AST.SqlKeyword security,Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege> privilege,Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> trusted,global::Miberia.AnsiSql.AST.SqlName name,int __filler):base(0)
	{
		this.External = external;
		this.Security = security;
		this.Privilege = privilege;
		this.Trusted = trusted;
		this.Name = name;
	}
	/// <summary>
	/// Applies the same validation as the location-free constructor, then passes the location by
	/// reference to the overload that marks the node as not an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	 internal TdExternalSecurity(global::Miberia.AnsiSql.AST.SqlKeyword external,global::Miberia.AnsiSql.AST.SqlKeyword security,Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege> privilege,Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> trusted,global::Miberia.AnsiSql.AST.SqlName name,ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(external, security, name) ? external : null, security, privilege, trusted, name){}
		
	[ExcludeFromCodeCoverage]
	protected TdExternalSecurity(ref LocationInfo locationInfo,global::Miberia.AnsiSql.AST.SqlKeyword external,global::Miberia.AnsiSql.AST.SqlKeyword security,Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege> privilege,Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> trusted,global::Miberia.AnsiSql.AST.SqlName name):
			base (ref locationInfo, false)
	{
		this.External = external;
		this.Security = security;
		this.Privilege = privilege;
		this.Trusted = trusted;
		this.Name = name;
	}
	/// <summary>
	/// These constructors set no members, leaving them at their default values; NodeFactory uses
	/// the location-only and text forms to build error nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdExternalSecurity(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
	protected internal TdExternalSecurity(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal TdExternalSecurity(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}
	[ExcludeFromCodeCoverage]
	protected TdExternalSecurity(PlainAtom node) : base(node) {}
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdConstants.ExternalSecurity; } }
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Index 0 is External, 1 Security, 2 Privilege, 3 Trusted and 4 Name. The Option members
		// fill the slot themselves, and any index outside 0..4 throws, which matches SlotCount of
		// 5.
		switch (index)
		{
			case 0: return slot.Fill(this.External);
			case 1: return slot.Fill(this.Security);
			case 2: return Privilege.Fill(ref slot);
			case 3: return Trusted.Fill(ref slot);
			case 4: return slot.Fill(this.Name);
			default: throw new ArgumentException("Index out of bounds");
		}
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 5; } }
	/// <summary>
	/// The single NodeFactory is created on first access and reused after that.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<TdExternalSecurity, TdExternalSecurity.Builder> Factory
		{ get { return factory ?? (factory = new NodeFactory()); } }

	/// <summary>
	/// Creates a copy of the current object and tracks it in the copy tracker.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdExternalSecurity Copy(
		Option<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege>? privilege = null,
		bool? trusted = null,
		global::Miberia.AnsiSql.AST.SqlName name = null,
		Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// A null argument keeps the current value. For trusted, true yields the TRUSTED keyword,
		// false yields an empty Option and null keeps Trusted; for example, Copy(trusted: false)
		// on a TRUSTED node drops it. External and Security are reused from this node and cannot
		// be changed here.
		var result = TdEmit.Instance.CreateExternalSecurity(
			this.External,
			this.Security,
			privilege ?? this.Privilege,
			trusted.HasValue ? (trusted.Value ? Option.New<global::Miberia.AnsiSql.AST.SqlKeyword>((global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Trusted) : Option.Empty) : Trusted,
			name ?? this.Name);
		// Records the new node as a copy of this one through the tracker token source, which may
		// be null.
		base.TrackCopy(result, trackerTokenSource);
		return result;
	}
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Passes every child through the replacer context in slot order; unlike Copy, this lets
		// External and Security be replaced too.
		return TdEmit.Instance.CreateExternalSecurity(
			ctx.Apply(External),
			ctx.Apply(Security),
			ctx.Apply(Privilege),
			ctx.Apply(Trusted),
			ctx.Apply(Name));
	}
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdExternalSecurity, TdExternalSecurity.Builder>
	{
		protected override TdExternalSecurity CreateErrorNode(ref LocationInfo location)
			{ return new TdExternalSecurity(ref location); }
		protected override TdExternalSecurity CreateErrorNode(Sequence<PlainAtom> text)
			{ return new TdExternalSecurity(text); }
		public override Builder CreateBuilder(TdExternalSecurity node)
			{ return new Builder(node); }
	}
	/// <summary>
	/// Exported for composition as an ISerializerDelegate. CreateObject reads by position, so it
	/// must read in exactly the order WriteChildren writes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TdExternalSecurity>
	{
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(TdExternalSecurity node, SerializerContext ctx)
		{
			ctx.Write(node.External);
			ctx.Write(node.Security);
			node.Privilege.Serialize(ctx);
			node.Trusted.Serialize(ctx);
			ctx.Write(node.Name);
		}
		protected override TdExternalSecurity CreateObject(SerializerContext ctx)
		{
			// Uses the non-validating storing constructor, so whatever was written is restored
			// without null checks.
			return new TdExternalSecurity(((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()),((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()),Option<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege>.Read(ctx),Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),((global::Miberia.AnsiSql.AST.SqlName)ctx.Read()),0);
		}
	}
	/// <summary>
	/// Exposes only Privilege, Trusted and Name for editing; External and Security come from the
	/// origin through Copy or are left to TdEmit.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder:Zenletia.Common.AST.CompoundBuilder<TdExternalSecurity>
	{
		private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege> privilege;
		private bool? trusted;
		private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> name;

		public Builder(TdExternalSecurity origin = null):
			base(origin)
		{
			if (origin != null)
			{
				if (origin.Privilege.HasValue)
					privilege.Value = origin.Privilege.Value;
				// Trusted is kept as a flag: a present TRUSTED keyword becomes true, while an
				// absent one leaves the field null rather than false, so building from the origin
				// keeps its empty Option.
				if (origin.Trusted.HasValue)
					trusted = origin.Trusted.HasValue;
				// Name is required, so it is copied without a presence check.
				name.Value = origin.Name;
			}
		}

		public override int TypeId { get { return TdConstants.ExternalSecurity; } }
		public global::Miberia.AnsiSql.AST.SqlSecurityPrivilege Privilege
		{
			get
				{ return privilege.Value; }
			set { privilege.SetValue(value, this); }
		}
		/// <summary>
		/// Returns a nested builder that lives in the same privilege member; BuildImpl builds it
		/// and prefers that result over a directly set value.
		/// </summary>
		public TBuilder GetPrivilegeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : global::Miberia.AnsiSql.AST.SqlSecurityPrivilege
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege, TNode, TBuilder>(factory, ref privilege); }
		public void SetPrivilegeBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : global::Miberia.AnsiSql.AST.SqlSecurityPrivilege
			{ privilege.SetBuilder(builder, this); }
		public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege> GetPrivilegeSlot()
		{
			return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TdExternalSecurity.Builder, global::Miberia.AnsiSql.AST.SqlSecurityPrivilege>(
				this,
				builder => ref builder.privilege);
		}
		public bool? Trusted
		{
			get
				{ return trusted; }
			set
				{ trusted = value; SetModified(); }
		}
		public global::Miberia.AnsiSql.AST.SqlName Name
		{
			get
				{ return name.Value; }
			set
				{ name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
		}
		public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : global::Miberia.AnsiSql.AST.SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref name); }
		public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : global::Miberia.AnsiSql.AST.SqlName
			{ name.SetBuilder(builder, this); }
		public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetNameSlot()
		{
			return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TdExternalSecurity.Builder, global::Miberia.AnsiSql.AST.SqlName>(
				this,
				builder => ref builder.name);
		}

		/// <summary>
		/// With an origin, the node is built through Copy so unedited members carry over and the
		/// copy is tracked. A pending privilege builder wins over a plain value.
		/// </summary>
		protected override TdExternalSecurity BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(
					privilege: Option.New<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege>(((Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege>)privilege.Builder)?.Build() ?? privilege.Value),
					trusted: trusted,
					name: name.GetValue(),
					trackerTokenSource: CopyTrackerToken);
			}
			// Without an origin, TdEmit creates the node from the builder's values and comments.
			// An ArgumentNullException raised for a missing member is converted by
			// GetMissingMemberException.
			try
			{
				return TdEmit.Instance.ExternalSecurity(
					name.GetValue(),
					((Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlSecurityPrivilege>)privilege.Builder)?.Build() ?? privilege.Value,
					trusted,
					Comments);
			}
			catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
		}
	}
}
