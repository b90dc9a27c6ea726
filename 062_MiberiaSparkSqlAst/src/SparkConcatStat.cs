using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast {
	/// <summary>
    /// AST element to represent CONCAT_STAT: GENERIC_IDENT
    /// </summary>
	[Category("DDL Content")]
	[GrammarElement("CONCAT_STAT")]
	public class SparkConcatStat : SparkCompound, ISqlTableContentsSource, ISqlCreateTableOption {
		/// <summary>Gets the concat</summary>
		public readonly SqlIdent Concat;
		
		/// <summary>Node Name</summary>
		public new const string NodeName = "ConcatStat";
		
		/// <summary>
		/// Validates Concat inside the initializer argument, because a constructor initializer
		/// cannot hold statements. Throws rather than passing null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkConcatStat(SqlIdent concat)
			: this(
				MemberValidation(concat)
					? concat
					: null,
				0
			) {}
		
		/// <summary>
		/// Throws ArgumentNullException with "Concat" as the parameter name. Never returns false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlIdent concat)
		{
			string missingMemberName = concat == null ? "Concat" : null;

			if (missingMemberName != null) {
				throw new ArgumentNullException(missingMemberName, "SparkConcatStat must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int separates this unvalidated overload. The serializer relies on it to
		/// restore nodes without a null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkConcatStat(SqlIdent concat, int __filler)
			: base(0)
		{
			#pragma warning disable 162
			#pragma warning restore 162
			this.Concat = concat;
		}
		
		[ExcludeFromCodeCoverage]
		internal SparkConcatStat(SqlIdent concat, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(concat)
					? concat
					: null
			) {}
		
		[ExcludeFromCodeCoverage]
		protected SparkConcatStat(ref LocationInfo locationInfo, SqlIdent concat)
			: base(ref locationInfo, false)
		{
			#pragma warning disable 162
			#pragma warning restore 162
			this.Concat = concat;
		}

		/// <summary>
		/// Error-node constructors leave Concat null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkConcatStat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			#pragma warning disable 162
			#pragma warning restore 162
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkConcatStat(Sequence<PlainAtom> text)
			: base(text)
		{
			#pragma warning disable 162
			#pragma warning restore 162
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkConcatStat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			#pragma warning disable 162
			#pragma warning restore 162
		}

		[ExcludeFromCodeCoverage]
		protected SparkConcatStat(PlainAtom node)
			: base(node)
		{
			#pragma warning disable 162
			#pragma warning restore 162
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SparkConstants.ConcatStat; } }

		/// <summary>
		/// Only slot 0 exists. Any other index throws, matching a SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) return slot.Fill(Concat);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }			
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkConcatStat, Builder> {
			protected override SparkConcatStat CreateErrorNode(ref LocationInfo location) { return new SparkConcatStat(ref location); }
			protected override SparkConcatStat CreateErrorNode(Sequence<PlainAtom>                      text) { return new SparkConcatStat(                text); }
			public override Builder CreateBuilder(SparkConcatStat node) { return new Builder(node); }
		}
		
		private static NodeFactory factory;
		
		/// <summary>
		/// A factory class for SparkConcatStat nodes and builders.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SparkConcatStat, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>
		/// Found through the MEF export of ISerializerDelegate. It writes and reads the single
		/// child, Concat.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkConcatStat> {
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(SparkConcatStat node, SerializerContext ctx) {
				ctx.Write(node.Concat);
			}

			protected override SparkConcatStat CreateObject(SerializerContext ctx) {
				return new SparkConcatStat(
					(SqlIdent)                 ctx.Read(),
					0
				);
			}
		}
		
		/// <summary>
		/// Identifies this node type in serialized data. It must stay stable for previously written
		/// data to load.
		/// </summary>
		private const long uniqueKey = 639276723765269019L;
		
		/// <summary>
		/// Returns a deep copy of this SparkConcatStat.
		/// </summary>
		/// <param name="concat">A replacement node for Concat, or null.</param>
		/// <param name="trackerTokenSource">The token source to mark with a tracker token to follow copies.</param>
		/// <returns>A deep copy of this SparkConcatStat, with the specified replacements.</returns>
		[ExcludeFromCodeCoverage]
		public SparkConcatStat Copy(
			SqlIdent concat = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		) {
			// A null concat keeps the current Concat. The object cast forces a reference null
			// test.
			SparkConcatStat result = 
			SparkEmit.Instance.CreateConcatStat(
				(object)concat == null ? Concat : concat
			);
			// Marks the copy so later passes can follow it back to this node.
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return SparkEmit.Instance.CreateConcatStat(
				ctx.Apply<SqlIdent>(Concat)
			);
		}
		
		/// <summary>
		/// A builder class for SparkConcatStat nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SparkConcatStat> {
			/// <summary>
			/// Holds the node directly, unlike Member-based builders, so no child builder is
			/// exposed for Concat.
			/// </summary>
			private SqlIdent concat;
			
			 /// <summary>
			/// Initializes a new Builder object.
			/// </summary>
			/// <param name="origin">If null, this Builder represents a new instance, otherwise this Builder represents a modified copy of origin.</param>
			/// <exception cref="System.ArgumentNullException">Thrown if any required member is null.</exception>
			public Builder(SparkConcatStat origin = null) : base(origin) {
				if (origin != null) {
					this.concat = origin.Concat;
				}
			}

			/// <summary>
			/// Gets the type id of the SparkConcatStat node.
			/// </summary>
			public override int TypeId { get { return SparkConstants.ConcatStat; } }

			/// <summary>
			/// Gets or sets the Concat node or builder.
			/// </summary>
			/// <exception cref="System.ArgumentNullException">Thrown if value is null.</exception>
			public SqlIdent Concat {
				get { return concat; }
				set {
					// Null is accepted only when editing an existing node, where it means keep the
					// origin's Concat on build. For a new node, null throws here.
					if (Origin == null && value == null) {
						throw new ArgumentNullException("value", "Concat value can't be null.");
					}
					this.concat = value;
					// Flags the builder as changed, including when value equals the current
					// Concat.
					SetModified();
				}
			}
			
			/// <summary>
			/// Creates a new SparkConcatStat builder based on this Builder.
			/// If the builder is based on an existing node, the build will
			/// construct a copy of the original with all the changes that
			/// have been made to the builder.
			/// </summary>
			/// <returns>The new or copied SparkConcatStat.</returns>
			/// <exception cref="System.ArgumentNullException">Thrown if any required member is null.</exception>
			protected override SparkConcatStat BuildImpl() {
				// With an origin, Copy maps a null concat back to the origin's value.
				if (Origin != null) {
					return Origin.Copy(
						concat,
						CopyTrackerToken
					);
				} else {
					try {
						return SparkEmit.Instance.ConcatStat(concat
						);
					} catch (ArgumentNullException e) {
						// Reports the unset member by name when building a new node without
						// Concat.
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
