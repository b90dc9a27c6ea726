/*
 * Defines a read-only syntax-tree node for a grant with two keyword children, Monitor (TdKeyword)
 * and Resource (SqlKeyword). The internal constructors check both children for null and then hand
 * off to protected constructors that store them, while the error constructors leave both fields
 * unset. Tree walkers reach the children through GetSlot in the order Monitor then Resource. Copy
 * and Replace rebuild the node through TdEmit, and the nested Serializer writes and reads the
 * children in that order. The nested Builder either copies an origin node or asks TdEmit for a new
 * one, and NodeFactory hands out builders and error nodes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	#region Node class
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	public class TdMonitorResourceGrant : TdCompound, ISqlGrant
	{
		/// <summary>
		/// Child at slot 0 and written first by the Serializer; the validating constructors require
		/// it, but the error constructors never assign it, so it stays null there.
		/// </summary>
		public readonly TdKeyword Monitor;
		/// <summary>
		/// Child at slot 1 and written second; it follows the same null rules as Monitor.
		/// </summary>
		public readonly SqlKeyword Resource;
		public const string NodeName = "MonitorResourceGrant";

		#region Private constructors

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal TdMonitorResourceGrant(TdKeyword monitor, SqlKeyword resource)
			: this(MemberValidation(monitor, resource) ? monitor : null, resource, 0) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword monitor, SqlKeyword resource)
		{
			// Monitor is checked before Resource, so when both are null the exception names only
			// "Monitor". When neither is null the method returns true, so the ternary always
			// passes monitor on and the call only serves to throw before delegation.
			string errorMsg = null;
			if (monitor == null)
				errorMsg = "Monitor";
			else if (resource == null)
				errorMsg = "Resource";
			if (errorMsg != null) 
				throw new ArgumentNullException (errorMsg, "TdMonitorResourceGrant must not contain null members.");
			return true;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdMonitorResourceGrant(TdKeyword monitor, SqlKeyword resource, int __filler)
			: base(0)
		{
			// No null check here: the int argument only separates this overload from the
			// validating one, and the Serializer calls it directly with values it has read.
			this.Monitor = monitor;
			this.Resource = resource;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal TdMonitorResourceGrant(TdKeyword monitor, SqlKeyword resource, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(monitor, resource) ? monitor : null, resource) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdMonitorResourceGrant(ref LocationInfo locationInfo, TdKeyword monitor, SqlKeyword resource)
			: base(ref locationInfo, false)
		{
			// Passing false marks a normal node; the error constructors pass true or build from a
			// text sequence instead.
			this.Monitor = monitor;
			this.Resource = resource;
		}

		#endregion

		#region Error constructors

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdMonitorResourceGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal TdMonitorResourceGrant(Sequence<PlainAtom> text)
			: base(text) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal TdMonitorResourceGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdMonitorResourceGrant(PlainAtom node) : base(node) { }

		#endregion

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.MonitorResourceGrant;

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 yields Monitor and 1 yields Resource; any other index throws, so SlotCount
			// of 2 must stay in step with these cases.
			switch (index)
			{
				case 0: return slot.Fill(this.Monitor);
				case 1: return slot.Fill(this.Resource);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public static Factory<TdMonitorResourceGrant, Builder> Factory
		{
			// The factory is created on the first read and cached in the static field, and later
			// reads return that same instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public TdMonitorResourceGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passes this node's existing children to TdEmit, then TrackCopy links the result to
			// this node using the optional token source.
			var compound = TdEmit.Instance.CreateMonitorResourceGrant(this.Monitor, this.Resource);
			this.TrackCopy(compound, trackerTokenSource);
			return compound;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply before TdEmit creates a new node; this node keeps
			// its readonly children.
			return TdEmit.Instance.CreateMonitorResourceGrant(
				ctx.Apply(this.Monitor),
				ctx.Apply(this.Resource));
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		#region Factory class
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdMonitorResourceGrant, Builder>
		{
			/// <summary>
			/// Error nodes are built from either a location or a text sequence; neither overload
			/// sets the children.
			/// </summary>
			protected override TdMonitorResourceGrant CreateErrorNode(ref LocationInfo location)
			{
				return new TdMonitorResourceGrant(ref location);
			}
			protected override TdMonitorResourceGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdMonitorResourceGrant(text);
			}
			public override Builder CreateBuilder(TdMonitorResourceGrant node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer class
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdMonitorResourceGrant>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(TdMonitorResourceGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Monitor);
				ctx.Write(node.Resource);
			}
			protected override TdMonitorResourceGrant CreateObject(SerializerContext ctx)
			{
				// Reads must match WriteChildren's order: the first value is cast to TdKeyword and
				// the second to SqlKeyword. Swapping the writes would make these casts fail.
				return new TdMonitorResourceGrant((TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder class
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdMonitorResourceGrant>
		{
			public Builder(TdMonitorResourceGrant origin = null) : base(origin) { }
			public override int TypeId => TdConstants.MonitorResourceGrant;
			protected override TdMonitorResourceGrant BuildImpl()
			{
				// A builder created from an existing node returns a copy of it. Otherwise TdEmit
				// builds the node from the collected comments, and an ArgumentNullException
				// becomes the builder's missing-member exception.
				if (this.Origin != null) { return this.Origin.Copy(this.CopyTrackerToken); }
				try { return TdEmit.Instance.MonitorResourceGrant(this.Comments); }
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
		#endregion
 
		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723623697062L;
		private static readonly Nil InitToken;

		[SuppressMessage("Microsoft.Design", "CA1810:InitializeReferenceTypeStaticFieldsInline",
			Justification = "Static constructors are used to initialize token fields")]
		static TdMonitorResourceGrant()
		{
			// Runs once, before the type is first used, and stores TdLanguageServices.InitToken.
			InitToken = TdLanguageServices.InitToken;
		}
		private static NodeFactory factory;
	}
	#endregion
}
