/*
 * Holds a parenthesized, comma-separated list of reference-partitioning descriptors in the Oracle
 * SQL tree: an opening punctuator, a Sequence of OraReferencePartitioningDesc items separated by
 * SqlComma, and a closing punctuator, all three required. Construction, error nodes, copying,
 * replacement and serialization follow the same pattern as the single descriptor: validating
 * internal constructors, a lazily cached NodeFactory, and an exported Serializer. The nested
 * Builder handles the list as a whole, either as a ready Sequence or through a lazily created
 * SequenceBuilder, and keeps the origin's parentheses when it copies.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	///	
	///     Attributes:
	///     <para><see cref="Lpar"/></para>
	///     <para><see cref="PartitioningDescSequence"/></para>
	///     <para><see cref="Rpar"/></para>
	/// </summary>
	public class OraReferencePartitioningDescSequence : OraCompound
	{
		
		/// <summary>
		///	Contains the literal name of the ReferencePartitioningDescSequence node type.
		/// </summary>
		public new const string NodeName = "ReferencePartitioningDescSequence";
		
		/// <summary>
		///	
		///	Attribute:
		///     <para><c>Lpar</c>: The ReferencePartitioningDescSequence class must contain this member.</para>
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		
		/// <summary>
		///	
		///	Attribute:
		///     <para><c>PartitioningDescSequence</c>: The ReferencePartitioningDescSequence class must contain this member.</para>
		/// </summary>
		public readonly Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma> PartitioningDescSequence;
		
		/// <summary>
		///	
		///	Attribute:
		///     <para><c>Rpar</c>: The ReferencePartitioningDescSequence class must contain this member.</para>
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
		
		/// <summary>
		/// MemberValidation either throws or returns true, so lpar always passes through. The
		/// trailing 0 selects the storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraReferencePartitioningDescSequence(Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma> partitioningDescSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: this(MemberValidation(lpar, partitioningDescSequence, rpar) ? lpar : null, partitioningDescSequence, rpar, 0)
		{
		}
		/// <summary>
		/// Members are checked in the order Lpar, sequence, Rpar, and only the first null one is
		/// reported. For example, if both lpar and rpar are null, the exception names "Lpar".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma> partitioningDescSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			string nullString = lpar == null ? "Lpar" : partitioningDescSequence == null ? "PartitioningDescSequence" : rpar == null ? "Rpar" : null;
			if (nullString != null)
			{
				throw new ArgumentNullException(nullString, "OraReferencePartitioningDescSequence must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The int parameter is ignored; the fields are stored without validation, which
		/// Serializer.CreateObject relies on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraReferencePartitioningDescSequence(Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma> partitioningDescSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Lpar = lpar;
			PartitioningDescSequence = partitioningDescSequence;
			Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		internal OraReferencePartitioningDescSequence(Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma> partitioningDescSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, partitioningDescSequence, rpar) ? lpar : null, partitioningDescSequence, rpar)
		{
		}
		/// <summary>
		/// Passes false as the error flag, marking a normal node that carries a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraReferencePartitioningDescSequence(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma> partitioningDescSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			PartitioningDescSequence = partitioningDescSequence;
			Rpar = rpar;
		}
		/// <summary>
		/// Leaves all members at their defaults and forwards only the location and the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraReferencePartitioningDescSequence(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// Error node built from raw text with no members; used by NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraReferencePartitioningDescSequence(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		/// <summary>
		/// Error node with a location and no members, because the error flag is passed as true;
		/// used by NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraReferencePartitioningDescSequence(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		/// <summary>
		/// Wraps a single atom with no members set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraReferencePartitioningDescSequence(PlainAtom node)
			: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ReferencePartitioningDescSequence; } }
		/// <summary>
		/// The two punctuators are filled directly, while the sequence fills the slot itself. An
		/// index outside 0..2 throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) 
		{ 
			switch (index)
			{
				case 0: return slot.Fill(Lpar);
				case 1: return PartitioningDescSequence.Fill(ref slot);
				case 2: return slot.Fill(Rpar);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }



		/// <summary>
		/// Created on first access to Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraReferencePartitioningDescSequence, Builder> Factory
		{
			get
			{
				return OraReferencePartitioningDescSequence.factory ?? (OraReferencePartitioningDescSequence.factory = new NodeFactory());
			}
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraReferencePartitioningDescSequence, Builder>
		{
			protected override OraReferencePartitioningDescSequence CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraReferencePartitioningDescSequence(ref location);
			}
			protected override OraReferencePartitioningDescSequence CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new OraReferencePartitioningDescSequence(text);
			}
			public override Builder CreateBuilder(OraReferencePartitioningDescSequence node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		///			Used to create a copy of this node.
		///			It inherits the location and the errors.
		///			Allows to introduce changes in the members, which is impossible with node types (read-only).
		///			Accepts null values for immutable member.
		///		<para>See <see cref="OraReferencePartitioningDescSequence.Lpar"/></para>
		///		<para>See <see cref="OraReferencePartitioningDescSequence.PartitioningDescSequence"/></para>
		///		<para>See <see cref="OraReferencePartitioningDescSequence.Rpar"/></para>
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraReferencePartitioningDescSequence Copy
			( Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma> partitioningDescSequence = null
			, ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			// Only the list can be changed; a null argument keeps the current list. Lpar and Rpar
			// are always taken from this node.
			var replaceCopy = OraEmit.Instance.CreateReferencePartitioningDescSequence(Lpar, partitioningDescSequence ?? PartitioningDescSequence, Rpar);
			TrackCopy(replaceCopy, trackerTokenSource);
			return replaceCopy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
		{
			// The context is applied to the list and to both punctuators before the node is
			// rebuilt through OraEmit.
			return OraEmit.Instance.CreateReferencePartitioningDescSequence(ctx.Apply(Lpar), ctx.Apply(PartitioningDescSequence), ctx.Apply(Rpar));
		}

		/// <summary>
		/// Returned as Serializer.Key to identify this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276723778855431L;

		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraReferencePartitioningDescSequence>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// CreateObject reads in this same order (Lpar, list, Rpar), so both methods must
			/// change together.
			/// </summary>
			protected override void WriteChildren(OraReferencePartitioningDescSequence node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				node.PartitioningDescSequence.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override OraReferencePartitioningDescSequence CreateObject(SerializerContext ctx)
			{
				// Uses the filler overload, so nulls read from the stream are not rejected. A
				// stored object of the wrong type fails the cast.
				return new OraReferencePartitioningDescSequence((Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
			}
		}
		
		/// <summary>
		///	This class redefines some parts of the behavior of it's
		///	parent class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraReferencePartitioningDescSequence>
		{
			/// <summary>
			/// The plain sequence is used unless a sequence builder exists, in which case BuildImpl
			/// prefers that builder's result.
			/// </summary>
			private Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma> partitioningDescSequence;
			private SequenceBuilder<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma> partitioningDescSequenceBuilder;




			/// <summary>
			/// Only the origin's list is taken over; the parentheses are not stored and come back
			/// through Copy at build time.
			/// </summary>
			public Builder(OraReferencePartitioningDescSequence origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.partitioningDescSequence = origin.PartitioningDescSequence;
				}
			}		

			public override int TypeId
			{
				get { return OraConstants.ReferencePartitioningDescSequence; }
			}

			/// <summary>
			/// Created on first use from the current list, so edits made through it start from that
			/// list. Once it exists, its result wins in BuildImpl.
			/// </summary>
			public SequenceBuilder<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma> PartitioningDescSequenceBuilder
			{
				get
				{
					return partitioningDescSequenceBuilder ?? (partitioningDescSequenceBuilder = this.CreateSequenceBuilder(this.partitioningDescSequence));
				}
			}

			public Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma> PartitioningDescSequence
			{
				get { return partitioningDescSequence; }
				// Assigning a list discards any sequence builder, so edits made earlier through
				// PartitioningDescSequenceBuilder cannot override the new value. The builder is
				// also marked as modified.
				set
				{
					this.partitioningDescSequence = value;
					this.SetModified();
					this.partitioningDescSequenceBuilder = null;
				}
			}
			/// <summary>
			/// The list comes from the sequence builder if one exists and returns non-null,
			/// otherwise from the stored sequence. With an origin, Copy keeps the origin's
			/// parentheses, location and errors. Without one, the node is emitted with the
			/// builder's comments, and any ArgumentNullException is turned into a missing-member
			/// exception.
			/// </summary>
			protected override OraReferencePartitioningDescSequence BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy( ( (IBuilder<Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma>>)partitioningDescSequenceBuilder)?.Build()??partitioningDescSequence,
						CopyTrackerToken
					);
				}
				else
				{
					try
					{
						return OraEmit.Instance.ReferencePartitioningDescSequence(( (IBuilder<Sequence<OraReferencePartitioningDesc, Miberia.AnsiSql.AST.SqlComma>>)partitioningDescSequenceBuilder)?.Build()??partitioningDescSequence, this.Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
