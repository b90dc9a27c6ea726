namespace Miberia.RS.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	
	using Miberia.AnsiSql.AST;
	using Miberia.Pg.Sql.Ast;

	/// <summary>
	/// Role option node made of the SYSLOG keyword, the ACCESS keyword, then RESTRICTED or
	/// UNRESTRICTED. All three children are required.
	/// </summary>
	public class RSSyslogRoleOption : RSCompound, IPgRoleOption
	{
		public const string NodeName = "SyslogRoleOption";
		
		public readonly RSKeyword Syslog;
		
		public readonly SqlKeyword Access;
		
		public readonly RSRestrictedOrUnrestrictedKeyword RestrictedOrUnrestricted;
		
		#region Constructors
		/// <summary>
		/// Emits a proper node instance
		/// </summary>
		internal RSSyslogRoleOption(RSKeyword syslog, SqlKeyword access, RSRestrictedOrUnrestrictedKeyword restrictedOrUnrestricted) :
			this(MemberValidation(syslog, access, restrictedOrUnrestricted) ? syslog : null, access, restrictedOrUnrestricted, 0)
		{
		}
		
		/// <summary>
		/// Ensures that no member is null.
		/// </summary>
		private static bool MemberValidation(RSKeyword syslog, SqlKeyword access, RSRestrictedOrUnrestrictedKeyword restrictedOrUnrestricted)
		{
			// Reports the first null member, checked in the order Syslog, Access,
			// RestrictedOrUnrestricted. It returns true so it can sit inside the constructor
			// chaining expression, which runs before any field is assigned.
			var missing = syslog == null ? "Syslog" : access == null ? "Access" : restrictedOrUnrestricted == null ? "RestrictedOrUnrestricted" : null;
			if (missing != null)
				throw new ArgumentNullException(missing, "RSSyslogRoleOption must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Produces a node instance without performing any member validation.
		/// </summary>
		protected RSSyslogRoleOption(RSKeyword syslog, SqlKeyword access, RSRestrictedOrUnrestrictedKeyword restrictedOrUnrestricted, int __filler) 
			: base(0)
		{
			
			this.Syslog = syslog;
			this.Access = access;
			this.RestrictedOrUnrestricted = restrictedOrUnrestricted;
		}
		#endregion
		
		#region Constructors with location information
		/// <summary>
		/// Synthesized constructor with location
		/// </summary>
		internal RSSyslogRoleOption(RSKeyword syslog, SqlKeyword access, RSRestrictedOrUnrestrictedKeyword restrictedOrUnrestricted, 
			ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(syslog, access, restrictedOrUnrestricted) ? syslog : null, access, restrictedOrUnrestricted)
		{
		}
		/// <summary>
		/// Constructor for valid terms with location
		/// </summary>
		protected RSSyslogRoleOption(ref LocationInfo locationInfo, RSKeyword syslog, SqlKeyword access, RSRestrictedOrUnrestrictedKeyword restrictedOrUnrestricted) : base(ref locationInfo, false)
		{
			
			this.Syslog = syslog;
			this.Access = access;
			this.RestrictedOrUnrestricted = restrictedOrUnrestricted;
		}
		
		/// <summary>
		/// Error constructor used by sub-classes
		/// </summary>
		protected RSSyslogRoleOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		#region LazyErrors
		/// <summary>
		/// Constructs a fake node created lazily with the given text.
		/// </summary>
		protected internal RSSyslogRoleOption(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Constructs a fake node using the given location to derive its text.
		/// </summary>
		protected internal RSSyslogRoleOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		/// <summary>
		/// Constructs a fake node to wrap a single terminal.
		/// </summary>
		protected RSSyslogRoleOption(PlainAtom node) : base(node)
		{
		}
		#endregion
		#endregion
		
		#region Boilerplate
		/// <summary>
		/// Type id corresponding to RSSyslogRoleOption
		/// </summary>
		protected override int AstType { get { return RSConstants.SyslogRoleOption; } }
		#endregion
		
		#region Slots
		/// <summary>
		/// Obtains the children on the given index
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes follow source order: 0 is Syslog, 1 is Access, 2 is
			// RestrictedOrUnrestricted. SlotCount must stay 3.
			switch(index)
			{
				case 0:
					return slot.Fill(this.Syslog);
				case 1:
					return slot.Fill(this.Access);
				case 2:
					return slot.Fill(this.RestrictedOrUnrestricted);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Obtains the children count
		/// </summary>
		protected override int SlotCount { get { return 3; } }
		#endregion
		
		#region Factory
		private static NodeFactory factory;
		
		/// <summary>
		/// Gets the node factory for RSSyslogRoleOption
		/// </summary>
		public static Factory<RSSyslogRoleOption, Builder> Factory
		{
			get
			{
				// Created on first access without locking, so concurrent first calls may each
				// create a factory and the last write wins.
				return factory ?? (factory = new NodeFactory());
			}
		}
		private class NodeFactory : Factory<RSSyslogRoleOption, Builder>
		{
			#region Methods
			protected override RSSyslogRoleOption CreateErrorNode(ref LocationInfo location)
			{
				return new RSSyslogRoleOption(ref location);
			}
			
			protected override RSSyslogRoleOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSSyslogRoleOption(text);
			}

			public override Builder CreateBuilder(RSSyslogRoleOption node)
			{
				return new Builder(node);
			}
			#endregion
		}
		#endregion
		
		#region Copier
		/// <summary>
		/// Creates a copy of this node with the given properties.
		/// Note that children are reused when omitted.
		/// </summary>
		public RSSyslogRoleOption Copy(RSRestrictedOrUnrestrictedKeyword restrictedOrUnrestricted = default, 
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// Syslog and Access always come from this node, and only RestrictedOrUnrestricted can
			// be swapped. Passing null keeps the current value, so Copy can never clear it.
			var copy = RSEmit.Instance.CreateSyslogRoleOption(this.Syslog, this.Access, (restrictedOrUnrestricted == null) ? this.RestrictedOrUnrestricted : restrictedOrUnrestricted);
			TrackCopy(this, copy, trackerTokenSource);
			return copy;
		}
		
		protected override Compound Replace(ReplacerContext ctx)
		{
			return RSEmit.Instance.CreateSyslogRoleOption(ctx.Apply(this.Syslog), ctx.Apply(this.Access), ctx.Apply(this.RestrictedOrUnrestricted));
		}
		#endregion
		
		#region Serializer
		/// <summary>
		/// Serializer for RSSyslogRoleOption
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<RSSyslogRoleOption>
		{
			#region Key
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			#endregion
			
			/// <summary>
			/// The write order Syslog, Access, RestrictedOrUnrestricted is the stored format, and
			/// CreateObject reads in the same sequence.
			/// </summary>
			protected override void WriteChildren(RSSyslogRoleOption node, SerializerContext ctx)
			{
				ctx.Write(node.Syslog);
				ctx.Write(node.Access);
				ctx.Write(node.RestrictedOrUnrestricted);
			}
			
			protected override RSSyslogRoleOption CreateObject(SerializerContext ctx)
			{
				// Uses the constructor that skips validation, so null children read from the
				// stream do not throw here. The read order must match WriteChildren.
				return new RSSyslogRoleOption(
					(RSKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(RSRestrictedOrUnrestrictedKeyword)ctx.Read(),
					0);
			}
		}
		
		/// <summary>
		/// Identifies this serializer among the exported delegates. Data written under a different
		/// key will not match it.
		/// </summary>
		private const long uniqueKey = 639276723832941942;
		#endregion
		
		#region Builder
		/// <summary>
		/// Builder node for mutation friendly SyslogRoleOption
		/// </summary>
		public class Builder : CompoundBuilder<RSSyslogRoleOption>
		{
			public Builder(RSSyslogRoleOption origin = null) : base(origin)
			{

				if (origin != null)
				{
					this.restrictedOrUnrestricted = origin.RestrictedOrUnrestricted;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return RSConstants.SyslogRoleOption;
				}
			}
			
			RSRestrictedOrUnrestrictedKeyword restrictedOrUnrestricted;

			public RSRestrictedOrUnrestrictedKeyword RestrictedOrUnrestricted
			{
				get
				{
					return this.restrictedOrUnrestricted;
				}
				
				set
				{
					// Null is refused only when there is no origin. With an origin, null passes
					// through to Copy, which then keeps the origin's value.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "RestrictedOrUnrestricted value can't be null.");
					
					this.restrictedOrUnrestricted = value;
					this.SetModified();
				}
			}
			
			protected override RSSyslogRoleOption BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin, Syslog and Access are taken from it, and only
					// RestrictedOrUnrestricted can change.
					return this.Origin.Copy(restrictedOrUnrestricted: this.restrictedOrUnrestricted, trackerTokenSource: CopyTrackerToken);
				}

				try
				{
					// Without an origin, the emitter supplies the keywords. A null
					// RestrictedOrUnrestricted raises ArgumentNullException, which is rethrown
					// below as a missing-member error.
					return RSEmit.Instance.SyslogRoleOption(
						restrictedOrUnrestricted: this.restrictedOrUnrestricted,
						comments: this.Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
		#endregion

	}
}
