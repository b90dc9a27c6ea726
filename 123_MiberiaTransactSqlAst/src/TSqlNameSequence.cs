/*
 * Models a T-SQL node holding a single comma-separated sequence of names. The internal
 * constructors reject a null sequence, while the protected ones assign it without checks. GetSlot
 * exposes the sequence as the only slot, and the Serializer stores it under uniqueKey. Copy,
 * Replace and the Builder create new nodes through TSqlEmit.Instance. The Builder can edit the
 * names either as a whole sequence or through a lazily created sequence builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>T-SQL NameSequence</summary>
	public class TSqlNameSequence : TSqlCompound
  {
		/// <summary>Members</summary>
		public readonly Sequence<SqlName, SqlComma> Names;
	
		/// <summary>Node name</summary>
		public const string NodeName = "NameSequence";
		
		/// <summary>
		/// Validates before delegating to the token constructor, which the extra 0 argument
		/// selects.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlNameSequence(Sequence<SqlName, SqlComma> names)
			: this(MemberValidation(names) ? names : default, 0) {}
			
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<SqlName, SqlComma> names)
		{
			// Only a null sequence is rejected; an empty sequence passes.
			var missingMemberName =
				names == null ? "Names" :
				null;
			if (missingMemberName != null)
				throw new global::System.ArgumentNullException(missingMemberName, "TSqlNameSequence must not contain null members.");
			return true;
		}
		
		/// <summary>Token constructor</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlNameSequence(Sequence<SqlName, SqlComma> names, int __filler) 
			: base(0)
		{
			Names = names;
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlNameSequence(Sequence<SqlName, SqlComma> names, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(names) ? names : default) {}
		
		/// <summary>Fully initializing constructor</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlNameSequence(ref LocationInfo locationInfo, Sequence<SqlName, SqlComma> names) 
			: base(ref locationInfo, false)
		{
			Names = names;
		}
		
		/// <summary>Error constructor</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlNameSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>Error constructor</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlNameSequence(Sequence<PlainAtom> text) : base(text) {}
		
		/// <summary>Error constructor.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlNameSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		
		/// <summary>Incomplete constructor</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlNameSequence(PlainAtom node) : base(node) {}
  
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.NameSequence; } }

		/// <summary>
		/// Index 0 is the Names sequence; any other index throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return Names.Fill(ref slot);
				default: throw new global::System.ArgumentException("Index out of bounds");
			}
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		  
		private static NodeFactory factory;
		// The unique key is used to globally identify and serialize all AST node types. Must be unique across all nodes.
		private const long uniqueKey = 639276723842076690L;
		
		/// <summary>The builder factory for this node type</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlNameSequence, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>Copy factory</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlNameSequence Copy(Sequence<SqlName, SqlComma> names = default, ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// A null names argument keeps the current sequence, so a copy without arguments reuses
			// the same Names with a new tracker link.
			var result = TSqlEmit.Instance.CreateNameSequence(names ?? Names);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes the sequence through the replacer context and builds a new node from the
			// result.
			return TSqlEmit.Instance.CreateNameSequence(ctx.Apply(@Names));
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlNameSequence, Builder>
		{
			protected override TSqlNameSequence CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlNameSequence(ref location);
			}
			
			protected override TSqlNameSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlNameSequence(text);
			}

			public override Builder CreateBuilder(TSqlNameSequence node) { return new Builder(node); }
		}
		
		/// <summary>Serializer</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlNameSequence>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(TSqlNameSequence node, SerializerContext ctx)
			{
				// Writes the sequence, including its separators, which CreateObject reads back
				// through Sequence.Read.
				node.Names.Serialize(ctx);
			}
			
			protected override TSqlNameSequence CreateObject(SerializerContext ctx)
			{
				// Uses the token constructor, so no null check runs on the sequence that is read
				// back.
				return new TSqlNameSequence(Sequence<SqlName, SqlComma>.Read(ctx), 0);
			}
		}
	
		/// <summary>Builder</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlNameSequence>
		{
			public Builder(TSqlNameSequence origin = null)
				: base(origin)
			{
				if (origin != null)
				{
				  // Starts from the origin's sequence; the sequence builder is not created until
				  // NamesBuilder is first read.
				  names = origin.Names;
				}
			}
			
			public override int TypeId { get { return TSqlConstants.NameSequence; } }
			/// <summary>
			/// Creates the sequence builder from the current names on first access and then returns
			/// the same instance.
			/// </summary>
			public SequenceBuilder<SqlName, SqlComma> NamesBuilder { get { return namesBuilder ?? (namesBuilder = CreateSequenceBuilder(names)); } }
		
			private Sequence<SqlName, SqlComma> names;
			private SequenceBuilder<SqlName, SqlComma> namesBuilder;
		
			public Sequence<SqlName, SqlComma> Names
			{
				// Drops any existing sequence builder, so the next NamesBuilder access starts from
				// the newly assigned sequence, and BuildImpl uses this value instead of earlier
				// builder edits.
				set { names = value; SetModified(); namesBuilder = null; }
				get { return names; }
			}
			
			protected override TSqlNameSequence BuildImpl()
			{
				// If NamesBuilder was used, its built sequence takes precedence over names;
				// otherwise the stored sequence is used. The origin path copies the origin node so
				// tracking is kept.
				if (Origin != null) return Origin.Copy(namesBuilder?.Build() ?? names, base.CopyTrackerToken);
				// A null-member failure from the emitter is turned into the builder's
				// missing-member exception.
				try { return TSqlEmit.Instance.NameSequence(namesBuilder?.Build() ?? names); }
					catch (global::System.ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
