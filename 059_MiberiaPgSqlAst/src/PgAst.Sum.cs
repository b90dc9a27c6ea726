/*
 * Holds the data, construction, slot access, rewriting, serialization and building logic for the
 * two node classes. Each node keeps its children in readonly fields that a constructor sets once.
 * The internal constructors reject null members first, while the protected filler and location
 * overloads assign without checks. GetSlot and SlotCount expose the children by index in the order
 * the serializer writes and reads them. Replace and Copy create new nodes through PgEmit rather
 * than mutating. Builders collect member values and then either copy their origin node or create a
 * fresh node through PgEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

partial class PgEnableDisableReplicaAlways {
	public readonly SqlEnableDisableKeyword EnableDisable;
	/// <summary>
	/// Option means the REPLICA/ALWAYS part may be absent, so unlike EnableDisable it is never
	/// null-checked.
	/// </summary>
	public readonly Option<PgReplicaAlwaysKeyword> ReplicaAlways;
	/// <summary>
	/// The static constructor copies PgLanguageServices.InitToken here; each instance constructor
	/// reads it, which forces PgLanguageServices to initialize before any node exists.
	/// </summary>
	private static readonly Nil InitToken;
	private static NodeFactory factory;
	/// <summary>
	/// Serializer.Key returns this value, so it identifies this node type's serializer; changing it
	/// changes that identity.
	/// </summary>
	private const Int64 uniqueKey = 639276723731498704L;
	

	/// <summary>
	/// A null enableDisable or a replicaAlways with no value keeps the current member, so Copy()
	/// with no arguments duplicates the node. Because null means keep, an existing ReplicaAlways
	/// cannot be removed through Copy.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PgEnableDisableReplicaAlways Copy(SqlEnableDisableKeyword enableDisable = null, ReplicaAlwaysKeyword? replicaAlways = null, ICopyTrackerTokenSource trackerTokenSource = null){ 
		return CopyEnableDisableReplicaAlways(enableDisable,replicaAlways,trackerTokenSource);
	}
	
	[ExcludeFromCodeCoverage]
	protected virtual PgEnableDisableReplicaAlways CopyEnableDisableReplicaAlways(SqlEnableDisableKeyword enableDisable, ReplicaAlwaysKeyword? replicaAlways, ICopyTrackerTokenSource trackerTokenSource){ 
		// Example: Copy(replicaAlways: k) keeps EnableDisable, casts k to a
		// PgReplicaAlwaysKeyword, and TrackCopy records n as a copy of this.
		var n = PgEmit.Instance.CreateEnableDisableReplicaAlways(enableDisable==null?EnableDisable:enableDisable,replicaAlways.HasValue?(PgReplicaAlwaysKeyword)replicaAlways.Value:ReplicaAlways);
		this.TrackCopy(n, trackerTokenSource);
		return n;	
	}
	/// <summary>
	/// MemberValidation throws on a null enableDisable before any field is set; the trailing 0
	/// picks the unchecked filler overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PgEnableDisableReplicaAlways(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways):this( MemberValidation(enableDisable) ? enableDisable : null,replicaAlways,0)
	{
	
	}
	
	/// <summary>
	/// Returns true only so the check can be used inside the constructor-initializer expression;
	/// the false branch of the callers' ternary is never reached.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlEnableDisableKeyword enableDisable){ 
		if(enableDisable==null)
			throw new ArgumentNullException("EnableDisable","PgEnableDisableReplicaAlways must not contain null members.");
		return true;
	}

    /// <summary>
    ///  Base Constructor of PgEnableDisableReplicaAlways instance.
    /// </summary>
	[ExcludeFromCodeCoverage]
	protected PgEnableDisableReplicaAlways(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways,Int32 __filler) : base(0)
	{
		// Reading InitToken guarantees the static constructor has run.
		_ = InitToken;
		EnableDisable = enableDisable;
		ReplicaAlways = replicaAlways;
	}
	
	/// <summary>
	/// Same validation but keeps the source location; location goes first to select the protected
	/// overload with the other parameter order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PgEnableDisableReplicaAlways(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways, ref LocationInfo locationInfo):this(ref locationInfo, MemberValidation(enableDisable) ? enableDisable : null,replicaAlways)
	{}
	
	/// <summary>
	/// isError false marks a well-formed node at the given location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgEnableDisableReplicaAlways(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways) : base(ref locationInfo,false)
	{
		_ = InitToken;
		EnableDisable = enableDisable;
		ReplicaAlways = replicaAlways;
	}
	[ExcludeFromCodeCoverage]
	protected PgEnableDisableReplicaAlways(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo,isError)
	{
		_ = InitToken;
	}
	
	/// <summary>
	/// Error node built from raw text; EnableDisable stays null and ReplicaAlways stays default.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PgEnableDisableReplicaAlways(Sequence<PlainAtom> text) : base(text)
	{
		_ = InitToken;
	}
	/// <summary>
	/// Location-only error node (isError true), created by NodeFactory.CreateErrorNode.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PgEnableDisableReplicaAlways(ref LocationInfo locationInfo) : base(ref locationInfo,true)
	{
		_ = InitToken;
	}
	
	[ExcludeFromCodeCoverage]
	protected PgEnableDisableReplicaAlways(PlainAtom node) : base(node)
	{
		_ = InitToken;
	}
		
	[ExcludeFromCodeCoverage]
	
	protected override Int32 AstType { get { return PgConstants.EnableDisableReplicaAlways; } }

	/// <summary>
	/// Slot 0 is EnableDisable and slot 1 is the optional ReplicaAlways, filled through
	/// Option.Fill; this matches SlotCount 2 and the serializer's write order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Int32 GetSlot(Int32 index, ref Slot slot){
		switch(index)
		{
			case 0: return slot.Fill(EnableDisable);
			case 1: return ReplicaAlways.Fill(ref slot);
			default:
			// Any index other than 0 or 1 throws.
			throw new ArgumentException("Index out of bounds");
		}		
	}
	
	[ExcludeFromCodeCoverage]
	protected override Int32 SlotCount{ get { return 2;}}
	
	/// <summary>
	/// Each child passes through ctx.Apply and a new node is emitted, leaving this node unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx){ 
		return PgEmit.Instance.CreateEnableDisableReplicaAlways(ctx.Apply(EnableDisable),ctx.Apply(ReplicaAlways));
	}
	/// <summary>
	/// The MEF Export lets composition discover this as an ISerializerDelegate.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<PgEnableDisableReplicaAlways>
	{
		public override Int64 Key
		{ 
			get { return uniqueKey; }
		}
		
		protected override void WriteChildren(PgEnableDisableReplicaAlways node, global::Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.EnableDisable);
			node.ReplicaAlways.Serialize(ctx);
		}
		
		protected override PgEnableDisableReplicaAlways CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// Reads members in the order WriteChildren wrote them; reordering either side breaks
			// round-tripping. The filler constructor skips null validation.
			return new PgEnableDisableReplicaAlways((SqlEnableDisableKeyword)ctx.Read(),Option<PgReplicaAlwaysKeyword>.Read(ctx),default);
		}
	}
	[ExcludeFromCodeCoverage]
	public override  LanguageServices Services	{ get { return PgLanguageServices.Instance; } }

	static PgEnableDisableReplicaAlways()
	{
		InitToken = PgLanguageServices.InitToken;
	}

	/// <summary>
	/// ReplicaAlways is held as a nullable enum rather than a node; an origin's keyword is
	/// converted through its Kind.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<PgEnableDisableReplicaAlways>
	{
		SqlEnableDisableKeyword enableDisable;
		ReplicaAlwaysKeyword? replicaAlways;		public override Int32 TypeId{get{return PgConstants.EnableDisableReplicaAlways;}}

		public Builder(PgEnableDisableReplicaAlways origin = null):base(origin)
		{
			if(origin!=null)
			{
				enableDisable = origin.EnableDisable;
				if(origin.ReplicaAlways.HasValue)
				replicaAlways = (ReplicaAlwaysKeyword)origin.ReplicaAlways.Value.Kind;
			}
		}
		public SqlEnableDisableKeyword EnableDisable
		{
			get { return enableDisable; }
			set { 
				// Null is rejected only without an origin; with one, Copy treats null as "keep the
				// origin's value".
				if (Origin == null && value == null) {
					throw new ArgumentNullException("value", "EnableDisable value can't be null.");
				}
				enableDisable = value;
				SetModified();
			}
		}

		public ReplicaAlwaysKeyword? ReplicaAlways
		{
			get { return replicaAlways; }
			// Null is accepted: from scratch it reaches PgEmit as is, and with an origin it keeps
			// the origin's keyword.
			set { 
				replicaAlways = value;
				SetModified();
			}
		}
		/// <summary>
		/// With an origin, the fields seeded from it go to Copy; otherwise PgEmit builds the node
		/// with Comments. A missing-member ArgumentNullException is rethrown via
		/// GetMissingMemberException.
		/// </summary>
		protected override PgEnableDisableReplicaAlways BuildImpl(){ 
			if (Origin != null)
			{
				return Origin.Copy(enableDisable, replicaAlways, CopyTrackerToken);
			}
			try {
				return PgEmit.Instance.EnableDisableReplicaAlways(enableDisable,replicaAlways, Comments);
			} catch (ArgumentNullException e) {
				throw GetMissingMemberException(e);
			}
		}
	}
}
partial class PgOwnerTo {
	public readonly SqlKeyword Owner;
	public readonly SqlKeyword To;
	/// <summary>
	/// Holds either a SqlName or a PgOwnerToKeyword.
	/// </summary>
	public readonly Choice<SqlName,PgOwnerToKeyword> Value;
	private static readonly Nil InitToken;
	private static NodeFactory factory;
	private const Int64 uniqueKey = 639276723731500621L;
	

	[ExcludeFromCodeCoverage]
	internal PgOwnerTo(SqlKeyword owner, SqlKeyword to, Choice<SqlName,PgOwnerToKeyword> value):this( MemberValidation(owner,to,value) ? owner : null,to,value,0)
	{
	
	}
	
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword owner, SqlKeyword to, Choice<SqlName,PgOwnerToKeyword> value){ 
		if(owner==null)
			throw new ArgumentNullException("Owner","PgOwnerTo must not contain null members.");
		if(to==null)
			throw new ArgumentNullException("To","PgOwnerTo must not contain null members.");
		// Checks the value held inside the Choice, not the Choice itself.
		if(value.Value==null)
			throw new ArgumentNullException("Value","PgOwnerTo must not contain null members.");
		return true;
	}

    /// <summary>
    ///  Base Constructor of PgOwnerTo instance.
    /// </summary>
	[ExcludeFromCodeCoverage]
	protected PgOwnerTo(SqlKeyword owner, SqlKeyword to, Choice<SqlName,PgOwnerToKeyword> value,Int32 __filler) : base(0)
	{
		_ = InitToken;
		Owner = owner;
		To = to;
		Value = value;
	}
	
	[ExcludeFromCodeCoverage]
	internal PgOwnerTo(SqlKeyword owner, SqlKeyword to, Choice<SqlName,PgOwnerToKeyword> value, ref LocationInfo locationInfo):this(ref locationInfo, MemberValidation(owner,to,value) ? owner : null,to,value)
	{}
	
	[ExcludeFromCodeCoverage]
	protected PgOwnerTo(ref LocationInfo locationInfo, SqlKeyword owner, SqlKeyword to, Choice<SqlName,PgOwnerToKeyword> value) : base(ref locationInfo,false)
	{
		_ = InitToken;
		Owner = owner;
		To = to;
		Value = value;
	}
	[ExcludeFromCodeCoverage]
	protected PgOwnerTo(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo,isError)
	{
		_ = InitToken;
	}
	
	[ExcludeFromCodeCoverage]
	protected internal PgOwnerTo(Sequence<PlainAtom> text) : base(text)
	{
		_ = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected internal PgOwnerTo(ref LocationInfo locationInfo) : base(ref locationInfo,true)
	{
		_ = InitToken;
	}
	
	[ExcludeFromCodeCoverage]
	protected PgOwnerTo(PlainAtom node) : base(node)
	{
		_ = InitToken;
	}
		
	[ExcludeFromCodeCoverage]
	
	protected override Int32 AstType { get { return PgConstants.OwnerTo; } }

	[ExcludeFromCodeCoverage]
	protected override Int32 GetSlot(Int32 index, ref Slot slot){
		switch(index)
		{
			case 0: return slot.Fill(Owner);
			case 1: return slot.Fill(To);
			// Value fills slot 2 through Choice.Fill; Owner and To take slots 0 and 1.
			case 2: return Value.Fill(ref slot);
			default:
			throw new ArgumentException("Index out of bounds");
		}		
	}
	
	[ExcludeFromCodeCoverage]
	protected override Int32 SlotCount{ get { return 3;}}
	[ExcludeFromCodeCoverage]
	public static Factory<PgOwnerTo,Builder> Factory { get { return factory??=new NodeFactory(); } }

	/// <summary>
	/// Only Value can be replaced; Owner and To are always reused. A Choice with Kind 0, as the
	/// default argument has, counts as not given, so Copy() duplicates the node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PgOwnerTo Copy(Choice<SqlName,PgOwnerToKeyword> value = default, ICopyTrackerTokenSource trackerTokenSource = null){
		var n = PgEmit.Instance.CreateOwnerTo(Owner,To,value.Kind == 0 ? Value : value);
		this.TrackCopy(n, trackerTokenSource);
		return n;
	}
	
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx){ 
		// All three children pass through ctx.Apply, then a new node is emitted.
		return PgEmit.Instance.CreateOwnerTo(ctx.Apply(Owner),ctx.Apply(To),ctx.Apply(Value));
	}
	[ExcludeFromCodeCoverage]
	[Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<PgOwnerTo>
	{
		public override Int64 Key
		{ 
			get { return uniqueKey; }
		}
		
		/// <summary>
		/// The write order Owner, To, Value must match CreateObject's read order.
		/// </summary>
		protected override void WriteChildren(PgOwnerTo node, global::Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.Owner);
			ctx.Write(node.To);
			node.Value.Serialize(ctx);
		}
		
		protected override PgOwnerTo CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
		{
			return new PgOwnerTo((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),Choice<SqlName,PgOwnerToKeyword>.Read(ctx),default);
		}
	}
	[ExcludeFromCodeCoverage]
	public override  LanguageServices Services	{ get { return PgLanguageServices.Instance; } }

	static PgOwnerTo()
	{
		InitToken = PgLanguageServices.InitToken;
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory: Factory<PgOwnerTo,Builder>
	{
		protected override PgOwnerTo CreateErrorNode(ref LocationInfo location){ 
			return new(ref location);
		}
		
		protected override PgOwnerTo CreateErrorNode(Sequence<PlainAtom> text){ 
			return new(text);
		}
		
		public override PgOwnerTo.Builder CreateBuilder(PgOwnerTo node){ 
			return new(node);
		}
	}
	/// <summary>
	/// Only Value is kept; Owner and To cannot be set, and BuildImpl passes just the value and
	/// Comments to PgEmit.OwnerTo when there is no origin.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<PgOwnerTo>
	{
		Choice<SqlName,PgOwnerToKeyword> value;
		ChoiceBuilder<SqlName,PgOwnerToKeyword> valueBuilder;		public override Int32 TypeId{get{return PgConstants.OwnerTo;}}

		public Builder(PgOwnerTo origin = null):base(origin)
		{
			if(origin!=null)
			{
				value = origin.Value;
			}
		}
		/// <summary>
		/// Created lazily from the current value; once it exists, BuildImpl builds from it and
		/// stores the result back into value.
		/// </summary>
		public ChoiceBuilder<SqlName,PgOwnerToKeyword> ValueBuilder
		{
			get { return valueBuilder??=CreateChoiceBuilder(value); }
		}
		public Choice<SqlName,PgOwnerToKeyword> Value
		{
			get { return value; }
			set { 
				if (Origin == null && value.Value == null) {
					throw new ArgumentNullException("value", "Value value can't be null.");
				}
				this.value = value;
				SetModified();
				// Dropping the choice builder keeps stale builder state from overwriting the value
				// just set.
				valueBuilder=null;
			}
		}
		/// <summary>
		/// Example: after ValueBuilder edits, Build() makes value the built Choice, then either
		/// copies Origin with it or emits a fresh node.
		/// </summary>
		protected override PgOwnerTo BuildImpl(){ 
			if (Origin != null)
			{
				var tmp = Origin;
				var newValue = valueBuilder!=null
					? value = valueBuilder.Build()
					: value;
				return tmp.Copy(newValue, CopyTrackerToken);
			}
			try {
				var md = PgEmit.Instance;
				var newValue = valueBuilder!=null
					? value = valueBuilder.Build()
					: value;
				return md.OwnerTo(newValue, Comments);
			} catch (ArgumentNullException e) {
				throw GetMissingMemberException(e);
			}
		}
	}
}
