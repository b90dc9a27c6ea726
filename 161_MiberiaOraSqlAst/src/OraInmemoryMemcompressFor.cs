/*
 * Represents the Oracle SQL syntax-tree node for a Memcompress keyword, a For keyword and a
 * ForStatement that holds either a keyword or an OraQueryOrCapacityHighOrLowStatement. Validating
 * constructors reject null members, while the Serializer goes through the filler constructor
 * without checks. Copy and the Builder let ForStatement be swapped while the two keywords are
 * reused from the source node. The Builder can hold ForStatement either as a finished Choice or as
 * a lazily created ChoiceBuilder, and it folds the builder's result back into the Choice when
 * Build runs.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraInmemoryMemcompressFor: OraCompound
	{
        public readonly OraKeyword Memcompress;
		public readonly SqlKeyword For;
		/// <summary>
		/// Slot 2. Its Value is the wrapped alternative, and validation rejects a null Value, not
		/// only a missing Choice.
		/// </summary>
		public readonly Choice<OraKeyword,OraQueryOrCapacityHighOrLowStatement> ForStatement;
		
		public const string NodeName = "InmemoryMemcompressFor";
		
		/// <summary>
		/// Shared by all instances and created on the first read of Factory.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which ties serialized data to this node type.
		/// </summary>
		const long uniqueKey = 639276723778747360;

		/// <summary>
		/// MemberValidation runs before the fields are set and throws on any null member. Its true
		/// result makes the ternary pass memcompress through unchanged.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraInmemoryMemcompressFor(
			OraKeyword memcompress,
			SqlKeyword @for,
			Choice<OraKeyword,OraQueryOrCapacityHighOrLowStatement> forStatement
		)
			: this (
				MemberValidation(
					memcompress,
					@for,
					forStatement
				) ? memcompress : null,
				@for,
				forStatement, 
				0
			)
		{ }
		
		/// <summary>
		/// Checks in slot order, Memcompress, For, then ForStatement.Value, and reports only the
		/// first null. For example, a null For and an empty ForStatement yield the parameter name
		/// "For".
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(
			OraKeyword memcompress,
			SqlKeyword @for,
			Choice<OraKeyword,OraQueryOrCapacityHighOrLowStatement> forStatement
			)
		{
			string aName = 
				memcompress == null ? "Memcompress"
				: @for == null ? "For"
				: forStatement.Value == null ? "ForStatement"
				: null;
				
			if (aName != null)
			{
				throw new ArgumentNullException(
					aName,
					"OraInmemoryMemcompressFor must not contain null members."
				);
			}
			return true;
		}
		
		/// <summary>
		/// Assigns all three members with no null checks. The int parameter only separates this
		/// overload from the validating constructor.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInmemoryMemcompressFor(
			OraKeyword memcompress,
			SqlKeyword @for,
			Choice<OraKeyword,OraQueryOrCapacityHighOrLowStatement> forStatement,
			int __filler
			)
			: base(0)
		{
			this.Memcompress = memcompress;
			this.For = @for;
			this.ForStatement = forStatement;
		}
		
		/// <summary>
		/// Same validation as the three-argument constructor, plus the source location with isError
		/// false.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraInmemoryMemcompressFor(
			OraKeyword memcompress,
			SqlKeyword @for,
			Choice<OraKeyword,OraQueryOrCapacityHighOrLowStatement> forStatement,
			ref LocationInfo locationInfo
			)
			: this(
				ref locationInfo, 
				MemberValidation(
					memcompress,
					@for,
					forStatement
				) ? memcompress : null,
				@for,
				forStatement
			)
		{
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInmemoryMemcompressFor(
			ref LocationInfo locationInfo,
			OraKeyword memcompress,
			SqlKeyword @for,
			Choice<OraKeyword,OraQueryOrCapacityHighOrLowStatement> forStatement
			) : base(ref locationInfo, false)
		{
			this.Memcompress = memcompress;
			this.For = @for;
			this.ForStatement = forStatement;
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraInmemoryMemcompressFor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraInmemoryMemcompressFor(Sequence<PlainAtom> text) : base(text) { }
		
		/// <summary>
		/// Error node for a location. isError is true and all members stay unset.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraInmemoryMemcompressFor(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		
		protected OraInmemoryMemcompressFor(PlainAtom node) : base(node) { }			
			
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override sealed int AstType { get { return OraConstants.InmemoryMemcompressFor; } }
		
		/// <summary>
		/// Index 0 is Memcompress and 1 is For. Index 2 lets the Choice fill the slot itself,
		/// whichever alternative it holds. SlotCount is 3 to match.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
            case 0: return slot.Fill(this.Memcompress);
			case 1: return slot.Fill(this.For);
			case 2: return this.ForStatement.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override sealed int SlotCount { get { return 3; } }
				
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<OraInmemoryMemcompressFor, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// If the forStatement argument's Kind is ChoiceKind.None, this node's own ForStatement is
		/// kept; any other argument replaces it. Memcompress and For are always reused. The copy is
		/// then recorded with the tracker token source.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraInmemoryMemcompressFor Copy(
			Choice<OraKeyword,OraQueryOrCapacityHighOrLowStatement> forStatement = default(Choice<OraKeyword,OraQueryOrCapacityHighOrLowStatement>),
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			var node = OraEmit.Instance.CreateInmemoryMemcompressFor(
                this.Memcompress,
				this.For,
				forStatement.Kind == ChoiceKind.None ? this.ForStatement : forStatement
    		);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		/// <summary>
		/// Creates a new node with ctx.Apply run over each of the three children in slot order.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override sealed Compound Replace(
			global::Zenletia.Common.Tools.ReplacerContext ctx
			)
		{
	        return OraEmit.Instance.CreateInmemoryMemcompressFor(
                ctx.Apply(this.Memcompress),
				ctx.Apply(this.For),
				ctx.Apply(this.ForStatement)
    		);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraInmemoryMemcompressFor, Builder>
		{
			protected override OraInmemoryMemcompressFor CreateErrorNode(ref LocationInfo location) { return new OraInmemoryMemcompressFor(ref location); }
			protected override OraInmemoryMemcompressFor CreateErrorNode(Sequence<PlainAtom> text) { return new OraInmemoryMemcompressFor(text); }
			public override Builder CreateBuilder(OraInmemoryMemcompressFor node) { return new Builder(node); }
		}
		
		/// <summary>
		/// Exported for composition as an ISerializerDelegate. The two keywords go through
		/// ctx.Write, while ForStatement serializes itself so that Choice.Read can restore it.
		/// CreateObject must read in exactly the order WriteChildren writes.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraInmemoryMemcompressFor>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraInmemoryMemcompressFor node, SerializerContext ctx)
			{
				ctx.Write(node.Memcompress);
				ctx.Write(node.For);
				node.ForStatement.Serialize(ctx);
			}

			protected override OraInmemoryMemcompressFor
				CreateObject(SerializerContext ctx)
			{
				return new OraInmemoryMemcompressFor(
					(OraKeyword)ctx.Read(),
				    (SqlKeyword)ctx.Read(),
					Choice<OraKeyword,OraQueryOrCapacityHighOrLowStatement>.Read(ctx),
					0
					);
			}
		}
			
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraInmemoryMemcompressFor>
		{
			/// <summary>
			/// Starting from an origin copies its ForStatement, so later edits change only what
			/// they set.
			/// </summary>
			public Builder(OraInmemoryMemcompressFor origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.forStatement = origin.ForStatement;
				}
			}
			
			public override int TypeId { get { return OraConstants.InmemoryMemcompressFor; } }
			
			/// <summary>
			/// Created on first access from the current forStatement. Once it exists, BuildImpl
			/// uses its result instead of the plain field.
			/// </summary>
			ChoiceBuilder<OraKeyword,OraQueryOrCapacityHighOrLowStatement> forStatementBuilder;
			public ChoiceBuilder<OraKeyword,OraQueryOrCapacityHighOrLowStatement> ForStatementBuilder
			{
				get { return this.forStatementBuilder ?? (this.forStatementBuilder = this.CreateChoiceBuilder(this.forStatement)); }
			}
			
			Choice<OraKeyword,OraQueryOrCapacityHighOrLowStatement> forStatement;
			public Choice<OraKeyword,OraQueryOrCapacityHighOrLowStatement> ForStatement
			{
				get { return this.forStatement; }
				// Without an Origin, a Choice whose Value is null is rejected at once. With an
				// Origin, it is accepted here and left to the node constructors. Setting the value
				// also drops any ChoiceBuilder, so an older builder cannot override the new value.
				set
				{
					if (Origin == null && value.Value == null) { throw new ArgumentNullException("value", "ForStatement value can't be null."); }
					this.forStatement = value;
					SetModified();
					this.forStatementBuilder = null;
				}
			}

			/// <summary>
			/// If a ChoiceBuilder exists, its Build result is stored back into forStatement before
			/// use, so later reads of ForStatement see it. With an Origin, the result goes to Copy.
			/// Otherwise OraEmit.InmemoryMemcompressFor gets it with the Comments, and an
			/// ArgumentNullException becomes the builder's missing-member exception.
			/// </summary>
			protected override OraInmemoryMemcompressFor BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						forStatementBuilder != null ? forStatement = forStatementBuilder.Build() : forStatement,
						CopyTrackerToken
						);
				}
				
				try
				{
					return OraEmit.Instance.InmemoryMemcompressFor(
						forStatementBuilder != null ? forStatement = forStatementBuilder.Build() : forStatement,
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
