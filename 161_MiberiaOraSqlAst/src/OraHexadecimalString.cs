/*
 * Defines the syntax-tree expression node for an Oracle hexadecimal string, held as three optional
 * parts: a first literal, an identifier and a second literal, in that order. Because every part is
 * optional, its validation accepts anything. Constructors, slots, serialization, Copy, Replace and
 * the Builder all handle the parts in the same order. It binds at primary precedence and gets its
 * language services from OraLanguageServices.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	using Miberia.AnsiSql.AST;

	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Zenletia.Common;

	public class OraHexadecimalString : SqlExpr
	{
		/// <summary>
		/// No member is required, so this always returns true; it keeps the constructor chaining in
		/// the same form as the required-member nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation()
		{
			return true;
		}
		/// <summary>
		/// Slots 0, 1 and 2 in order; any of them may be absent.
		/// </summary>
		public readonly Option<SqlLiteral> FirstLiteral;
		public readonly Option<SqlIdent> Ident;
		public readonly Option<SqlLiteral> SecondLiteral;
		public const string NodeName = "HexadecimalString";
		private static readonly Nil InitToken;
		/// <summary>
		/// Primary precedence marks the node as an atomic operand when expressions are composed.
		/// </summary>
		protected override Precedence Precedence { get { return Precedence.Primary; } }

		/// <summary>
		/// Reading OraLanguageServices.InitToken here makes that type's initialization run before
		/// this type is first used.
		/// </summary>
		static OraHexadecimalString()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// The ternary always yields firstLiteral, since MemberValidation returns true; the 0
		/// selects the assigning overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraHexadecimalString(Option<SqlLiteral> firstLiteral, Option<SqlIdent> ident, Option<SqlLiteral> secondLiteral) : this(MemberValidation() ? firstLiteral : default, ident, secondLiteral, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraHexadecimalString(Option<SqlLiteral> firstLiteral, Option<SqlIdent> ident, Option<SqlLiteral> secondLiteral, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? firstLiteral : default, ident, secondLiteral) { }

		[ExcludeFromCodeCoverage]
		protected OraHexadecimalString(Option<SqlLiteral> firstLiteral, Option<SqlIdent> ident, Option<SqlLiteral> secondLiteral, int __filler)
			: base(0)
		{
			_ = InitToken;
			FirstLiteral = firstLiteral;
			Ident = ident;
			SecondLiteral = secondLiteral;
		}
		/// <summary>
		/// Records source location and marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraHexadecimalString(ref LocationInfo locationInfo, Option<SqlLiteral> firstLiteral, Option<SqlIdent> ident, Option<SqlLiteral> secondLiteral)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			FirstLiteral = firstLiteral;
			Ident = ident;
			SecondLiteral = secondLiteral;
		}
		[ExcludeFromCodeCoverage]
		protected OraHexadecimalString(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		#region Error constructors.
		[ExcludeFromCodeCoverage]
		protected internal OraHexadecimalString(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal OraHexadecimalString(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		#endregion

		#region Visitor pattern

		[ExcludeFromCodeCoverage]
		protected OraHexadecimalString(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.HexadecimalString; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0, 1 and 2 map to FirstLiteral, Ident and SecondLiteral; any other index
			// throws, in line with SlotCount of 3.
			switch (index)
			{
				case 0: return FirstLiteral.Fill(ref slot);
				case 1: return Ident.Fill(ref slot);
				case 2: return SecondLiteral.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		#endregion // Visitor pattern

		#region Serialization.

		#region Factory.
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraHexadecimalString, Builder>
		{
			protected override OraHexadecimalString CreateErrorNode(ref LocationInfo location)
			{
				return new OraHexadecimalString(ref location);
			}
			protected override OraHexadecimalString CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraHexadecimalString(text);
			}
			public override Builder CreateBuilder(OraHexadecimalString node)
			{
				return new Builder(node);
			}
		} // ~NodeFactory

		private static NodeFactory factory;
		private const long uniqueKey = 639276723778571386;
		[ExcludeFromCodeCoverage]
		public static new Factory<OraHexadecimalString, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Each null argument keeps the current part. For example, Copy(ident: x) keeps both
		/// literals and replaces only the identifier. The clone is registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraHexadecimalString Copy(Option<SqlLiteral>? firstLiteral = null, Option<SqlIdent>? ident = null, Option<SqlLiteral>? secondLiteral = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = OraEmit.Instance.CreateHexadecimalString(firstLiteral ?? FirstLiteral, ident ?? Ident, secondLiteral ?? SecondLiteral);
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// All three parts go through the replacer in slot order before OraEmit builds the
			// result.
			return OraEmit.Instance.CreateHexadecimalString(ctx.Apply(FirstLiteral), ctx.Apply(Ident), ctx.Apply(SecondLiteral));
		}

		#region Serializer.
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraHexadecimalString>
		{
			public override long Key { get { return OraHexadecimalString.uniqueKey; } }
			/// <summary>
			/// Writes the three options in slot order; CreateObject reads them back in that same
			/// order through the unvalidated filler constructor.
			/// </summary>
			protected override void WriteChildren(OraHexadecimalString node, SerializerContext ctx)
			{
				node.FirstLiteral.Serialize(ctx);
				node.Ident.Serialize(ctx);
				node.SecondLiteral.Serialize(ctx);
			}
			protected override OraHexadecimalString CreateObject(SerializerContext ctx)
			{
				return new OraHexadecimalString(Option<SqlLiteral>.Read(ctx), Option<SqlIdent>.Read(ctx), Option<SqlLiteral>.Read(ctx), 0);
			}
		} // ~Serializer

		#endregion // Serializer
		#endregion // Serialization.

		#region Services.

		/// <summary>
		/// Links the node to the Oracle language services instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

		#endregion // Services.

		#region Builder.

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraHexadecimalString>
		{
			/// <summary>
			/// Copies only the parts the origin actually has; absent parts leave the builder fields
			/// null.
			/// </summary>
			public Builder(OraHexadecimalString origin = null): base(origin)
			{
				if (origin != null)
				{
					{
						if (origin.FirstLiteral.HasValue)
						{
							firstLiteral = origin.FirstLiteral.Value;
						}
					}
					{
						if (origin.Ident.HasValue)
						{
							ident = origin.Ident.Value;
						}
					}
					{
						if (origin.SecondLiteral.HasValue)
						{
							secondLiteral = origin.SecondLiteral.Value;
						}
					}
				}
			}
			public override int TypeId { get { return OraConstants.HexadecimalString; } }
			private SqlLiteral firstLiteral;
			public SqlLiteral FirstLiteral
			{
				get { return firstLiteral; }
				set { firstLiteral = value; SetModified(); }
			}
			private SqlIdent ident;
			public SqlIdent Ident
			{
				get { return ident; }
				set { ident = value; SetModified(); }
			}
			private SqlLiteral secondLiteral;
			public SqlLiteral SecondLiteral
			{
				get { return secondLiteral; }
				set { secondLiteral = value; SetModified(); }
			}
			/// <summary>
			/// With an origin, the three builder values are copied back onto it. Without one,
			/// OraEmit builds a fresh node, and a null-argument failure becomes a missing-member
			/// error.
			/// </summary>
			protected override OraHexadecimalString BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(firstLiteral, ident, secondLiteral, CopyTrackerToken);
				try
				{
					return OraEmit.Instance.HexadecimalString(firstLiteral, ident, secondLiteral);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		} // ~Builder
		#endregion // Builder

	} // ~OraHexadecimalString
}
