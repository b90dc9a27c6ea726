/*
 * Represents a clause node made of four keyword children, On, Commit, DropPreserve and Definition,
 * which is also their slot and serialization order. Internal constructors reject a null child and
 * name the first one missing. The protected constructors behind the Serializer and the error paths
 * store members unchecked, and the error constructors assign no child at all. Copy, Replace and
 * the Builder never change a node in place; they build new ones through OraEmit. Only DropPreserve
 * is exposed for change, while Copy keeps On, Commit and Definition from the existing node.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;
	
	public class OraTableOnCommitDefinition : OraCompound	
{
		/// <summary>
		/// On, Commit and Definition are fixed keywords around DropPreserve, the one child that
		/// Copy and the Builder can vary.
		/// </summary>
		public readonly SqlKeyword On;
		public readonly SqlKeyword Commit;
		public readonly OraDropPreserveKeyword DropPreserve;
		public readonly SqlKeyword Definition;
		
		public const string NodeName = "TableOnCommitDefinition";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778686942L;
		
		/// <summary>
		/// Validation runs while the chained arguments are evaluated, so a null child throws before
		/// any field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTableOnCommitDefinition(SqlKeyword on, SqlKeyword commit, OraDropPreserveKeyword dropPreserve, SqlKeyword definition) : this(MemberValidation(on, commit, dropPreserve, definition) ? on : null, commit, dropPreserve, definition, 0) { }
		
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword on, SqlKeyword commit, OraDropPreserveKeyword dropPreserve, SqlKeyword definition) {
			// Checks run in slot order; for example, if commit and definition are both null, the
			// exception names Commit.
			string name =
				 on == null ? "On"
				 : commit == null ? "Commit"
				 : dropPreserve == null ? "DropPreserve"
				 : definition == null ? "Definition"
				 : null;
			if (name != null) {
				throw new ArgumentNullException(name, "OraTableOnCommitDefinition must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores all four children unchecked; it is reached by the Serializer and by the
		/// validating constructor, and the int only distinguishes the signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTableOnCommitDefinition(SqlKeyword on, SqlKeyword commit, OraDropPreserveKeyword dropPreserve, SqlKeyword definition, int __filler) : base(0) {
			this.On = on;
			this.Commit = commit;
			this.DropPreserve = dropPreserve;
			this.Definition = definition;
		}

		/// <summary>
		/// Same null check as above, then the location is recorded through the base with isError
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTableOnCommitDefinition(SqlKeyword on, SqlKeyword commit, OraDropPreserveKeyword dropPreserve, SqlKeyword definition, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, commit, dropPreserve, definition) ? on : null, commit, dropPreserve, definition) { }

		[ExcludeFromCodeCoverage]
		protected OraTableOnCommitDefinition(ref LocationInfo locationInfo, SqlKeyword on, SqlKeyword commit, OraDropPreserveKeyword dropPreserve, SqlKeyword definition): base(ref locationInfo, false) {
			this.On = on;
			this.Commit = commit;
			this.DropPreserve = dropPreserve;
			this.Definition = definition;
		}

		[ExcludeFromCodeCoverage]
		protected OraTableOnCommitDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal OraTableOnCommitDefinition(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Error node: no field is assigned, so all four children read as null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTableOnCommitDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true ) {}
		
		[ExcludeFromCodeCoverage]
		protected OraTableOnCommitDefinition(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.TableOnCommitDefinition; }
		}
		
		/// <summary>
		/// Indices 0 to 3 map to On, Commit, DropPreserve and Definition, matching SlotCount 4; any
		/// other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(On);
				case 1: return slot.Fill(Commit);
				case 2: return slot.Fill(DropPreserve);
				case 3: return slot.Fill(Definition);
				default: throw new ArgumentException("Index out of bounds");
			}				
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraTableOnCommitDefinition>
		{
			public override long Key { get { return OraTableOnCommitDefinition.uniqueKey; } }
			
			/// <summary>
			/// Writes the four children in the same order that CreateObject's left-to-right Read
			/// calls consume them.
			/// </summary>
			protected override void WriteChildren(OraTableOnCommitDefinition node, SerializerContext ctx) {
				ctx.Write(node.On);
				ctx.Write(node.Commit);
				ctx.Write(node.DropPreserve);
				ctx.Write(node.Definition);
			}

			/// <summary>
			/// Uses the unvalidated constructor, so the values read back are stored without a null
			/// check.
			/// </summary>
			protected override OraTableOnCommitDefinition CreateObject(SerializerContext ctx) {
				return new OraTableOnCommitDefinition((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraDropPreserveKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraTableOnCommitDefinition, OraTableOnCommitDefinition.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Passing null keeps the current DropPreserve; otherwise the new node has the same On,
		/// Commit and Definition with the given keyword. TrackCopy links the result to this node
		/// using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraTableOnCommitDefinition Copy(OraDropPreserveKeyword dropPreserve = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraTableOnCommitDefinition _node = OraEmit.Instance.CreateTableOnCommitDefinition(this.On, this.Commit, dropPreserve == null ? this.DropPreserve : dropPreserve, this.Definition);
			this.TrackCopy(_node, trackerTokenSource);
			return _node;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context before the node is rebuilt, so any
			// of the four can be substituted.
			return OraEmit.Instance.CreateTableOnCommitDefinition(ctx.Apply<SqlKeyword>(this.On), ctx.Apply<SqlKeyword>(this.Commit), ctx.Apply<OraDropPreserveKeyword>(this.DropPreserve), ctx.Apply<SqlKeyword>(this.Definition));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraTableOnCommitDefinition, OraTableOnCommitDefinition.Builder>
		{
			protected override OraTableOnCommitDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new OraTableOnCommitDefinition(ref location);
			}

			protected override OraTableOnCommitDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraTableOnCommitDefinition(text);
			}

			public override OraTableOnCommitDefinition.Builder CreateBuilder(OraTableOnCommitDefinition node)
			{
				return new OraTableOnCommitDefinition.Builder(node);
			}
		}

		///<summary>Builder of OraTableOnCommitDefinition objects.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraTableOnCommitDefinition>
		{
			private OraDropPreserveKeyword dropPreserve;
			
			/// <summary>
			/// Only DropPreserve is taken from the origin; the other three keywords reach the
			/// result through Origin.Copy in BuildImpl.
			/// </summary>
			public Builder(OraTableOnCommitDefinition origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.dropPreserve = origin.DropPreserve;
				}
			}
			
			public override int TypeId
			{
				get { return OraConstants.TableOnCommitDefinition; }
			}
			
			public OraDropPreserveKeyword DropPreserve
			{
				get { return dropPreserve; }
				set
				{
					// Null is rejected only without an origin; with one, a null DropPreserve makes
					// Copy keep the origin's keyword.
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), "DropPreserve value can't be null.");
					}
					this.dropPreserve = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// With an origin, the result is a Copy carrying the builder's CopyTrackerToken.
			/// Without one, OraEmit builds the node from DropPreserve and the builder's Comments,
			/// and a missing DropPreserve is rethrown through GetMissingMemberException.
			/// </summary>
			protected override OraTableOnCommitDefinition BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.dropPreserve, this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.TableOnCommitDefinition(this.dropPreserve, this.Comments);
				}
				catch (ArgumentNullException error)
				{
					throw GetMissingMemberException(error);
				}
			}
		}
	}
}
