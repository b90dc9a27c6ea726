/*
 * Represents a message destination clause as an immutable syntax node with a required To keyword,
 * a required destination type and an optional DebugOnly part. The internal constructors run
 * MemberValidation before storing members, while the serializer and the protected constructors
 * store them unchecked. GetSlot exposes the three children by index in the same order the
 * serializer writes and reads them. Changes go through Builder or Copy, which produce a new node
 * through SyEmit, and Copy keeps the existing To keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class SyMessageDestination : SyCompound
	{
		#region AST members

		public readonly SqlKeyword To;
		public readonly ISyMessageDestinationType MessageDestinationType;
		/// <summary>
		/// Option rather than null marks an absent DebugOnly part, and GetSlot and serialization
		/// leave the empty case to the Option.
		/// </summary>
		public readonly Option<SyMessageDebugOnly> DebugOnly;

		public const string NodeName = "MessageDestination";

		#endregion

		#region Constructors
		
		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes to
		/// through unchanged and only serves to run validation first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyMessageDestination(SqlKeyword to, ISyMessageDestinationType messageDestinationType, Option<SyMessageDebugOnly> debugOnly):
			this(MemberValidation(to, messageDestinationType) ? to : null, messageDestinationType, debugOnly, 0)
		{}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword to, ISyMessageDestinationType messageDestinationType)
		{
			const string ModuleName = "SyMessageDestination";
			// The chained conditional names the first null member, checking To before
			// MessageDestinationType; with both null the exception reports To, and with neither
			// null the pattern fails and nothing is thrown.
			if((to == null ? "To" : messageDestinationType == null ? "MessageDestinationType" : null) is string missingMember)
				throw new ArgumentNullException(missingMember, $"{ModuleName} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores members without validation; the int parameter is not used in the body and only
		/// selects this overload, which the serializer calls with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyMessageDestination(SqlKeyword to, ISyMessageDestinationType messageDestinationType, Option<SyMessageDebugOnly> debugOnly, int __filler):
			base(0)
		{
			this.To = to;
			this.MessageDestinationType = messageDestinationType;
			this.DebugOnly = debugOnly;
		}

		/// <summary>
		/// Same validation as the location-free constructor, then forwards to the location-aware
		/// protected constructor, which passes false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyMessageDestination(SqlKeyword to, ISyMessageDestinationType messageDestinationType, Option<SyMessageDebugOnly> debugOnly, ref LocationInfo locationInfo):
			this(ref locationInfo
				, MemberValidation(to, messageDestinationType) ? to : null
				, messageDestinationType
				, debugOnly
			)
		{}

		[ExcludeFromCodeCoverage]
		protected SyMessageDestination(ref LocationInfo locationInfo, SqlKeyword to, ISyMessageDestinationType messageDestinationType, Option<SyMessageDebugOnly> debugOnly):
			base(ref locationInfo, false)
		{
			this.To = to;
			this.MessageDestinationType = messageDestinationType;
			this.DebugOnly = debugOnly;
		}

		[ExcludeFromCodeCoverage]
		protected SyMessageDestination(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text atoms, created by NodeFactory; the member fields stay at
		/// their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SyMessageDestination(Sequence<PlainAtom> text):
			base(text)
		{
		}

		/// <summary>
		/// Error-node constructor used by NodeFactory: passes true as the error flag and leaves To,
		/// MessageDestinationType and DebugOnly at their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SyMessageDestination(ref LocationInfo locationInfo):
			base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected SyMessageDestination(PlainAtom node):
			base(node)
		{
		}

		#endregion

		#region Ast node members

		[ExcludeFromCodeCoverage]
		protected override int AstType => SyConstants.MessageDestination;
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes follow declaration and serialization order: 0 To, 1 MessageDestinationType,
			// 2 DebugOnly; SlotCount must stay equal to the number of cases.
			switch(index)
			{
			case 0:
				return slot.Fill(To);
			case 1:
				return slot.Fill(MessageDestinationType);
			case 2:
				// Lets the Option fill the slot, so an absent DebugOnly needs no null check here.
				return DebugOnly.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		#endregion

		#region Factory

		/// <summary>
		/// Created on first access and reused afterwards through the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<SyMessageDestination, Builder> Factory => factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SyMessageDestination, Builder>
		{
			protected override SyMessageDestination CreateErrorNode(ref LocationInfo location) 
				=> new SyMessageDestination(ref location);
			
			protected override SyMessageDestination CreateErrorNode(Sequence<PlainAtom> text) 
				=> new SyMessageDestination(text);
			
			public override Builder CreateBuilder(SyMessageDestination node) 
				=> new Builder(node);
		}

		#endregion

		#region Serilization

		/// <summary>
		/// SyMessageDestination AST node serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<SyMessageDestination>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Write order must match the read order in CreateObject: To, MessageDestinationType,
			/// then DebugOnly; changing one without the other misreads the stream.
			/// </summary>
			protected override void WriteChildren(SyMessageDestination node, SerializerContext ctx)
			{
				ctx.Write(node.To);
				ctx.Write(node.MessageDestinationType);
				node.DebugOnly.Serialize(ctx);
			}
			protected override SyMessageDestination CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized nodes skip MemberValidation.
				return new SyMessageDestination((SqlKeyword)ctx.Read(), (ISyMessageDestinationType)ctx.Read(), Option<SyMessageDebugOnly>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 639276723919720864L;

		#endregion

		#region Builder

		/// <summary>
		/// SyMessageDestination AST node builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SyMessageDestination>
		{
			#region Constructors

			/// <summary>
			/// Seeds the builder from an existing node; DebugOnly is copied only when present, and
			/// To is not held because the origin path in BuildImpl goes through Copy, which reuses
			/// it.
			/// </summary>
			public Builder(SyMessageDestination origin = null):
				base(origin)
			{
				if(origin != null)
				{
					this.messageDestinationType.Value = origin.MessageDestinationType;
					if (origin.DebugOnly.HasValue)
					{
						this.debugOnly.Value = origin.DebugOnly.Value;
					}
				}
			}

			#endregion

			#region Properties

			public override int TypeId => SyConstants.MessageDestination;

			[ExcludeFromCodeCoverage]
			public ISyMessageDestinationType MessageDestinationType
			{
				get => this.messageDestinationType.Value;
				// Null is rejected at assignment, unlike the DebugOnly setter, which passes its
				// value through unchecked.
				set => this.messageDestinationType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MessageDestinationType value can't be null."), this);
			}

			[ExcludeFromCodeCoverage]
			public TBuilder GetMessageDestinationTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, global::Miberia.Sybase.Sql.Ast.ISyMessageDestinationType
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.messageDestinationType);

			[ExcludeFromCodeCoverage]
			public void SetMessageDestinationTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : class, global::Miberia.Sybase.Sql.Ast.ISyMessageDestinationType
			{
				this.messageDestinationType.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy bound to this builder's messageDestinationType field through a
			/// by-ref lambda.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<ISyMessageDestinationType> GetMessageDestinationTypeSlot()
				=> CreateMemberProxy(this, (SyMessageDestination.Builder builder) => ref builder.messageDestinationType);

			[ExcludeFromCodeCoverage]
			public global::Miberia.Sybase.Sql.Ast.SyMessageDebugOnly DebugOnly
			{
				get => this.debugOnly.Value;
				set => this.debugOnly.SetValue(value, this);
			}

			[ExcludeFromCodeCoverage]
			public TBuilder GetDebugOnlyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : global::Miberia.Sybase.Sql.Ast.SyMessageDebugOnly
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.debugOnly);

			[ExcludeFromCodeCoverage]
			public void SetDebugOnlyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : global::Miberia.Sybase.Sql.Ast.SyMessageDebugOnly
			{
				this.debugOnly.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<SyMessageDebugOnly> GetDebugOnlySlot()
				=> CreateMemberProxy(this, (SyMessageDestination.Builder builder) => ref builder.debugOnly);

			#endregion  

			#region Implementation
			
			/// <summary>
			/// With an origin, builds through Copy so To and unchanged members come from the origin
			/// and the copy is tracked with CopyTrackerToken; otherwise a fresh node is emitted
			/// with the builder's Comments.
			/// </summary>
			protected override SyMessageDestination BuildImpl()
			{
				if(Origin != null)
				{
					// For DebugOnly a pending child builder wins over a stored value: its Build
					// result is used when one is set, else the stored value.
					return Origin.Copy(
						messageDestinationType.GetValue()
						, this.debugOnly.Builder?.Build() ?? this.debugOnly.Value
						, CopyTrackerToken
					);
				}

				try 
				{ 
					return SyEmit.Instance.MessageDestination(
						messageDestinationType.GetValue()
						, this.debugOnly.Builder?.Build() ?? this.debugOnly.Value
						, Comments
					);
				} 
				catch (ArgumentNullException e) 
				{ 
					// A null member reported during emission is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
			#endregion
			#region members reserved
			
			/// <summary>
			/// Member wrappers hold either a value or a child builder, and each set passes this
			/// builder along as owner.
			/// </summary>
			private BaseBuilder.Member<ISyMessageDestinationType> messageDestinationType;
			private BaseBuilder.Member<SyMessageDebugOnly> debugOnly;
			#endregion
		}

		#endregion
		
		#region Copy/Update methods

		/// <summary>
		/// Null arguments keep this node's values: messageDestinationType falls back through ??,
		/// and a null debugOnly keeps DebugOnly while a supplied one replaces it; To is always
		/// reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyMessageDestination Copy(ISyMessageDestinationType messageDestinationType = null, Option<SyMessageDebugOnly>? debugOnly = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) 
		{
			SyMessageDestination result = SyEmit.Instance.CreateMessageDestination(
				To,
				messageDestinationType ?? this.MessageDestinationType,
				debugOnly != null ? debugOnly.Value : DebugOnly
			);
			// Records the copy against this node through the optional token source before
			// returning it.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node with each child passed through the replacer context in slot order;
		/// unlike Copy, To is also open to replacement here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SyEmit.Instance.CreateMessageDestination(
				ctx.Apply(To)
				, ctx.Apply(MessageDestinationType)
				, ctx.Apply(DebugOnly)
			);
		}
		#endregion
	}
}
