/*
 * Represents a table property node made of the three keywords Memoptimize, For and ReadWrite.
 * Through the interfaces it implements, it can stand as a create-table option, a create-table
 * property or a DDL option. Internal constructors reject any null child, while the protected ones
 * behind the Serializer and the error paths store what they receive. Unlike the compression nodes,
 * it derives from SqlCompound and reports OraLanguageServices as its services, and its static
 * constructor reads OraLanguageServices.InitToken before any instance is built. Copy and Builder
 * expose only ReadWrite for change; Memoptimize and For are carried over from the current node.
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
	using Zenletia.Common;
	
	public class OraTableMemoptimize : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IOraAst	
{
		public readonly OraKeyword Memoptimize;
		public readonly SqlKeyword For;
		public readonly OraReadWriteKeyword ReadWrite;
		
		/// <summary>
		/// Set by the static constructor from OraLanguageServices.InitToken; each instance
		/// constructor reads it and discards the value.
		/// </summary>
		private static readonly Nil InitToken;
		
		public const string NodeName = "TableMemoptimize";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778684602L;
		
		/// <summary>
		/// MemberValidation runs inside the chained argument list, so a null child throws before
		/// any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTableMemoptimize(OraKeyword memoptimize, SqlKeyword @for, OraReadWriteKeyword readWrite) : this(MemberValidation(memoptimize, @for, readWrite) ? memoptimize : null, @for, readWrite, 0) { }
		
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(OraKeyword memoptimize, SqlKeyword @for, OraReadWriteKeyword readWrite) {
			// Checks run in slot order and name only the first null child; for example, if
			// memoptimize and readWrite are both null, the exception names Memoptimize.
			string name =
				 memoptimize == null ? "Memoptimize"
				 : @for == null ? "For"
				 : readWrite == null ? "ReadWrite"
				 : null;
			if (name != null) {
				throw new ArgumentNullException(name, "OraTableMemoptimize must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated store reached by the Serializer and by the validating constructor; the int
		/// only separates this overload's signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTableMemoptimize(OraKeyword memoptimize, SqlKeyword @for, OraReadWriteKeyword readWrite, int __filler) : base(0) {
			_ = InitToken;
			this.Memoptimize = memoptimize;
			this.For = @for;
			this.ReadWrite = readWrite;
		}

		[ExcludeFromCodeCoverage]
		internal OraTableMemoptimize(OraKeyword memoptimize, SqlKeyword @for, OraReadWriteKeyword readWrite, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(memoptimize, @for, readWrite) ? memoptimize : null, @for, readWrite) { }

		[ExcludeFromCodeCoverage]
		protected OraTableMemoptimize(ref LocationInfo locationInfo, OraKeyword memoptimize, SqlKeyword @for, OraReadWriteKeyword readWrite): base(ref locationInfo, false) {
			_ = InitToken;
			this.Memoptimize = memoptimize;
			this.For = @for;
			this.ReadWrite = readWrite;
		}

		[ExcludeFromCodeCoverage]
		protected OraTableMemoptimize(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken;}

		[ExcludeFromCodeCoverage]
		protected internal OraTableMemoptimize(Sequence<PlainAtom> text) : base(text) {_ = InitToken;}

		[ExcludeFromCodeCoverage]
		protected internal OraTableMemoptimize(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true ) {_ = InitToken;}
		
		[ExcludeFromCodeCoverage]
		protected OraTableMemoptimize(PlainAtom node) : base(node) {_ = InitToken;}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.TableMemoptimize; }
		}
		
		/// <summary>
		/// Slots 0 to 2 follow the order Memoptimize, For, ReadWrite, matching SlotCount 3; any
		/// other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Memoptimize);
				case 1: return slot.Fill(For);
				case 2: return slot.Fill(ReadWrite);
				default: throw new ArgumentException("Index out of bounds");
			}				
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraTableMemoptimize>
		{
			public override long Key { get { return OraTableMemoptimize.uniqueKey; } }
			
			/// <summary>
			/// The write order must match CreateObject, where C# evaluates the three Read calls as
			/// arguments from left to right.
			/// </summary>
			protected override void WriteChildren(OraTableMemoptimize node, SerializerContext ctx) {
				ctx.Write(node.Memoptimize);
				ctx.Write(node.For);
				ctx.Write(node.ReadWrite);
			}

			protected override OraTableMemoptimize CreateObject(SerializerContext ctx) {
				return new OraTableMemoptimize((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraReadWriteKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraTableMemoptimize, OraTableMemoptimize.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Only ReadWrite can be swapped, and null keeps the current value; Memoptimize and For are
		/// always taken from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraTableMemoptimize Copy(OraReadWriteKeyword readWrite = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraTableMemoptimize _node = OraEmit.Instance.CreateTableMemoptimize(this.Memoptimize, this.For, readWrite == null ? this.ReadWrite : readWrite);
			this.TrackCopy(_node, trackerTokenSource);
			return _node;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each of the three children goes through the replacer context separately, so any of
			// them can be substituted.
			return OraEmit.Instance.CreateTableMemoptimize(ctx.Apply<OraKeyword>(this.Memoptimize), ctx.Apply<SqlKeyword>(this.For), ctx.Apply<OraReadWriteKeyword>(this.ReadWrite));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		/// <summary>
		/// Reading a static field of OraLanguageServices requires that type to be initialized, and
		/// this constructor runs before the first OraTableMemoptimize is created.
		/// </summary>
		static OraTableMemoptimize()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraTableMemoptimize, OraTableMemoptimize.Builder>
		{
			protected override OraTableMemoptimize CreateErrorNode(ref LocationInfo location)
			{
				return new OraTableMemoptimize(ref location);
			}

			protected override OraTableMemoptimize CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraTableMemoptimize(text);
			}

			public override OraTableMemoptimize.Builder CreateBuilder(OraTableMemoptimize node)
			{
				return new OraTableMemoptimize.Builder(node);
			}
		}

		///<summary>Builder of OraTableMemoptimize objects.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraTableMemoptimize>
		{
			private OraReadWriteKeyword readWrite;
			
			/// <summary>
			/// Only ReadWrite is taken from the origin; at build time, Copy takes the other
			/// keywords from the origin again.
			/// </summary>
			public Builder(OraTableMemoptimize origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.readWrite = origin.ReadWrite;
				}
			}
			
			public override int TypeId
			{
				get { return OraConstants.TableMemoptimize; }
			}
			
			public OraReadWriteKeyword ReadWrite
			{
				get { return readWrite; }
				set
				{
					// Null is refused only without an origin; with an origin, a null ReadWrite
					// makes BuildImpl's Copy keep the origin's value.
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), "ReadWrite value can't be null.");
					}
					this.readWrite = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// Without an origin, the node is built from ReadWrite and the builder's Comments
			/// alone, and an ArgumentNullException is rethrown through GetMissingMemberException.
			/// </summary>
			protected override OraTableMemoptimize BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.readWrite, this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.TableMemoptimize(this.readWrite, this.Comments);
				}
				catch (ArgumentNullException error)
				{
					throw GetMissingMemberException(error);
				}
			}
		}
	}
}
