/*
 * An immutable clause node with two keyword children, Row and Archival, and no other data. The
 * internal constructors reject a null child, while the protected ones assign without checks. Copy
 * and Replace rebuild the node through OraEmit.CreateRowArchival. The Builder has no settable
 * members, so it either copies its origin as it is or asks OraEmit.RowArchival for a node carrying
 * only comments. The Serializer writes and reads the two keywords in the same order.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Ora.Sql;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
		public class OraRowArchival : OraClause
		{
			public readonly SqlKeyword Row;
			public readonly OraKeyword Archival;

			public const string NodeName = "RowArchival";

			/// <summary>
			/// Created on the first read of Factory and reused after that.
			/// </summary>
			private static OraRowArchival.NodeFactory factory;
			/// <summary>
			/// Returned as Serializer.Key for this node type.
			/// </summary>
			private const long uniqueKey = 639276723778428985L;

			/// <summary>
			/// MemberValidation throws on a null child, so the ": null" branch is never used. The
			/// real assignment happens in the filler constructor.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			internal OraRowArchival(SqlKeyword row, OraKeyword archival)
			: this(MemberValidation(row, archival) ? row : null, archival, 0)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			private static bool MemberValidation(SqlKeyword row, OraKeyword archival)
			{
				string message = row == null ? "Row" : (archival == null ? "Archival" : null);
				if (message != null)
					throw new ArgumentNullException(message, "OraRowArchival must not contain null members.");
				return true;
			}

			/// <summary>
			/// The int parameter only separates this unchecked overload. The Serializer calls it
			/// directly.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraRowArchival(SqlKeyword row, OraKeyword archival, int __filler)
			: base(0)
			{
				this.Row = row;
				this.Archival = archival;
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			internal OraRowArchival(SqlKeyword row, OraKeyword archival, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(row, archival) ? row : null, archival)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraRowArchival(ref LocationInfo locationInfo, SqlKeyword row, OraKeyword archival)
			: base(ref locationInfo, false)
			{
				this.Row = row;
				this.Archival = archival;
			}

			/// <summary>
			/// The constructors from here down build error or raw-text nodes and leave Row and
			/// Archival null.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraRowArchival(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected internal OraRowArchival(Sequence<PlainAtom> text)
			: base(text)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected internal OraRowArchival(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraRowArchival(PlainAtom node)
			: base(node)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override int AstType
			{
				get
				{
					return OraConstants.RowArchival;
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override int GetSlot(int index, ref Slot slot)
			{
				if (index == 0)
					return slot.Fill((Atom)this.Row);
				if (index == 1)
					return slot.Fill((Atom)this.Archival);
				throw new ArgumentException("Index out of bounds");
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override int SlotCount
			{
				get
				{
					return 2;
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public static Factory<OraRowArchival, OraRowArchival.Builder> Factory
			{
				get
				{
					return (Factory<OraRowArchival, OraRowArchival.Builder>)OraRowArchival.factory ?? (OraRowArchival.factory = new OraRowArchival.NodeFactory());
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public OraRowArchival Copy(ICopyTrackerTokenSource trackerTokenSource = null)
			{
				OraRowArchival oraRowArchival = OraEmit.Instance.CreateRowArchival(this.Row, this.Archival);
            this.TrackCopy(oraRowArchival, trackerTokenSource);
				return oraRowArchival;
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override Compound Replace(ReplacerContext ctx)
			{
				return OraEmit.Instance.CreateRowArchival(ctx.Apply<SqlKeyword>(this.Row), ctx.Apply<OraKeyword>(this.Archival));
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			private class NodeFactory : Factory<OraRowArchival, OraRowArchival.Builder>
			{
				protected override OraRowArchival CreateErrorNode(ref LocationInfo location)
				{
					return new OraRowArchival(ref location);
				}

				protected override OraRowArchival CreateErrorNode(Sequence<PlainAtom> text)
				{
					return new OraRowArchival(text);
				}

				public override OraRowArchival.Builder CreateBuilder(OraRowArchival node)
				{
					return new OraRowArchival.Builder(node);
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[Export(typeof(ISerializerDelegate))]
			internal class Serializer : Compound.CompoundSerializer<OraRowArchival>
			{
				public override long Key
				{
					get
					{
						return OraRowArchival.uniqueKey;
					}
				}

				/// <summary>
				/// Row is written first and Archival second; CreateObject reads in that order.
				/// </summary>
				protected override void WriteChildren(OraRowArchival node, SerializerContext ctx)
				{
					ctx.Write<SqlKeyword>(node.Row);
					ctx.Write<OraKeyword>(node.Archival);
				}

				protected override OraRowArchival CreateObject(SerializerContext ctx)
				{
					// Goes through the unchecked filler constructor, so null values read back are
					// kept as they are.
					return new OraRowArchival((SqlKeyword)(object)ctx.Read(), (OraKeyword)(object)ctx.Read(), 0);
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public class Builder : CompoundBuilder<OraRowArchival>
			{
				/// <summary>
				/// No fields are copied from the origin, because the builder has nothing to edit.
				/// </summary>
				public Builder(OraRowArchival origin = null)
				: base(origin)
				{
				}

				public override int TypeId
				{
					get
					{
						return (int)OraConstants.RowArchival;
					}
				}

				protected override OraRowArchival BuildImpl()
				{
					// With an Origin, the result is an exact copy that records CopyTrackerToken.
					if ((object)this.Origin != null)
						return this.Origin.Copy(this.CopyTrackerToken);
					try
					{
						// Without an Origin, only the collected comments reach OraEmit. A
						// null-argument failure is rethrown as the builder's missing-member
						// exception.
						return OraEmit.Instance.RowArchival(this.Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
		
}
