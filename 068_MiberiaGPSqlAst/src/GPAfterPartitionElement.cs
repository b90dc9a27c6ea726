/*
 * Defines an abstract after-partition element node and its concrete column form, which holds a
 * sequence of GPAfterPartitionColumnBody entries. GPAfterPartitionElementColumn follows the same
 * pattern as the column body node: internal constructors check that the sequence is not null and
 * chain to protected constructors that only assign. Error-node constructors leave the sequence
 * unset. The single child is exposed as slot 0 and serialized with the sequence's own Serialize
 * and Read, and new values come only from Copy, Replace or the Builder, which holds either a plain
 * sequence or a lazily created SequenceBuilder and prefers the latter when building.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.GP.Sql.Ast;
using System;

namespace Miberia.GP.Sql.Ast
{
	/// <summary>
	/// GPAfterPartitionElement
	/// </summary>
	public abstract class GPAfterPartitionElement : GPCompound
	{
		public new const string NodeName = "AfterPartitionElement";

		/// <summary>
		/// For subclasses that assign their own members; the int only selects this overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionElement ( int __filler) : base(0)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionElement ( ref LocationInfo locationInfo, bool isError) : base ( ref locationInfo, isError)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionElement ( Sequence<PlainAtom> text) : base ( text)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionElement( ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionElement( PlainAtom node) : base ( node)
		{
			
		}
	}
	/// <summary>
	/// GPAfterPartitionElementColumn
	/// </summary>
	public class GPAfterPartitionElementColumn : GPAfterPartitionElement
	{
		/// <summary>
		/// Never null on validated nodes; an empty sequence passes validation because only null is
		/// checked.
		/// </summary>
		public readonly Sequence<GPAfterPartitionColumnBody> ColumnBody;
		public new const string NodeName = "AfterPartitionElementColumn";

		/// <summary>
		/// Validation runs inside the chaining expression, so a null sequence throws
		/// ArgumentNullException before any field is set; the null branch of the conditional is
		/// never reached.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal GPAfterPartitionElementColumn ( Sequence<GPAfterPartitionColumnBody> columnBody)
			: this(MemberValidation(columnBody)? columnBody : null, default(int))
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation ( Sequence<GPAfterPartitionColumnBody> columnBody)
		{
			string errorArg = null;
			if (columnBody == null) errorArg ="ColumnBody";
			if (errorArg != null) throw new System.ArgumentNullException(errorArg, "GPAfterPartitionElementColumn must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns without validation; the serializer's CreateObject comes through here.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionElementColumn ( Sequence<GPAfterPartitionColumnBody> columnBody, int __filler)
			: base(0)
		{
			ColumnBody = columnBody;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal GPAfterPartitionElementColumn ( Sequence<GPAfterPartitionColumnBody> columnBody, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(columnBody)? columnBody : null)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionElementColumn ( ref LocationInfo locationInfo, Sequence<GPAfterPartitionColumnBody> columnBody)
			: base(ref locationInfo, false)
		{
			ColumnBody = columnBody;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionElementColumn ( ref LocationInfo locationInfo, bool isError) : base ( ref locationInfo, isError)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal GPAfterPartitionElementColumn ( Sequence<PlainAtom> text) : base ( text)
		{
		}

		/// <summary>
		/// Error node: ColumnBody is never assigned and stays null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal GPAfterPartitionElementColumn( ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected GPAfterPartitionElementColumn( PlainAtom node) : base ( node)
		{
			
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Miberia.GP.Sql.Ast.GPConstants.AfterPartitionElementColumn; }
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot ( int index, ref Slot slot)
		{
			// The whole sequence fills slot 0; SlotCount must stay 1 to match.
			if ((index == 0)) return ColumnBody.Fill(ref slot);
			throw new System.ArgumentException("Index out of bounds");
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		/// <summary>
		/// Builds error nodes from a location or from raw text, and wraps an existing node in a
		/// Builder.
		/// </summary>
		private class NodeFactory : Factory<GPAfterPartitionElementColumn, Builder>
		{
			protected override GPAfterPartitionElementColumn CreateErrorNode ( ref LocationInfo location)
			{
				return new GPAfterPartitionElementColumn(ref location);
			}
			protected override GPAfterPartitionElementColumn CreateErrorNode ( Sequence<PlainAtom> text)
			{
				return new GPAfterPartitionElementColumn(text);
			}
			public override Builder CreateBuilder( GPAfterPartitionElementColumn node) { return new Builder(node); }
			
		}

		static NodeFactory factory = null;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<GPAfterPartitionElementColumn, Builder> Factory { get {
			return factory ??= new NodeFactory(); } }

   		/// <summary>
   		/// Returned as the serializer's Key; the sequence is the only child written and then read
   		/// back.
   		/// </summary>
   		private const long uniqueKey = 639276723827966150;

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<GPAfterPartitionElementColumn>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren( GPAfterPartitionElementColumn node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				node.ColumnBody.Serialize(ctx);
			}

			protected override GPAfterPartitionElementColumn CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new GPAfterPartitionElementColumn( 
					 Sequence<GPAfterPartitionColumnBody>.Read(ctx)
					, default(int));
			}
		}

		/// <summary>
		/// A null argument keeps the current sequence, so Copy cannot set ColumnBody to null; the
		/// result is passed to TrackCopy with the optional token source.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public GPAfterPartitionElementColumn Copy(Sequence<GPAfterPartitionColumnBody> columnBody = null, ICopyTrackerTokenSource trackerTokenSource=null)
		{
			var emit = GPEmit.Instance;
			var result = emit.CreateAfterPartitionElementColumn(columnBody??this.ColumnBody);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx)
		{
			var emit = GPEmit.Instance;
			// The sequence goes through ctx.Apply, and a new node is emitted from the result.
			return emit.CreateAfterPartitionElementColumn(ctx.Apply(ColumnBody));
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<GPAfterPartitionElementColumn>
		{
			/// <summary>
			/// Holds the sequence as set directly or taken from the origin; it is ignored at build
			/// time once columnBodyBuilder exists.
			/// </summary>
			Sequence<GPAfterPartitionColumnBody> columnBody;
			SequenceBuilder<GPAfterPartitionColumnBody> columnBodyBuilder;

			public Builder( GPAfterPartitionElementColumn origin  = null) : base(origin)
			{
				if (origin != null)
				{
				 	// An untouched builder hands this same sequence back to Copy in BuildImpl.
				 	this.columnBody = origin.ColumnBody;
				 }
			}

			public override int TypeId
			{
				get { return GPConstants.AfterPartitionElementColumn; }
			}

			public SequenceBuilder<GPAfterPartitionColumnBody> ColumnBodyBuilder
			{
				// Created on first access from the current columnBody, so edits made through it
				// start from that sequence and win over it when building.
				get { return this.columnBodyBuilder ?? (this.columnBodyBuilder = CreateSequenceBuilder(this.columnBody)); }
			}

			public Sequence<GPAfterPartitionColumnBody> ColumnBody
			{
				get { return this.columnBody; }
				// Drops any sequence builder so that the newly assigned sequence is what gets
				// built. For example, reading ColumnBodyBuilder, adding an entry and then
				// assigning ColumnBody discards the added entry.
				set { this.columnBody = value; this.SetModified(); this.columnBodyBuilder = null;}
			}

			/// <summary>
			/// Uses the sequence builder's result when one exists, otherwise the plain sequence.
			/// With an origin, this goes through Copy, where a null sequence keeps the origin's.
			/// Without one, an ArgumentNullException raised by GPEmit is rethrown as a
			/// missing-member exception.
			/// </summary>
			protected override GPAfterPartitionElementColumn BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.columnBodyBuilder?.Build()??this.columnBody, this.CopyTrackerToken);
				}
				try
				{
					return GPEmit.Instance.AfterPartitionElementColumn( this.columnBodyBuilder?.Build()??this.columnBody);
				}
				catch(ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}

	}
}
