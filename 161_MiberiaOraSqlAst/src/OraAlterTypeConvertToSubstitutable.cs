/*
 * Defines an immutable syntax-tree node made of three required keyword members, Convert, To and
 * Substitutable, with no optional parts. The internal constructors reject any null keyword before
 * handing off to protected overloads that only assign the fields, while the error-node
 * constructors leave all three unset. GetSlot exposes the keywords in the order Convert, To,
 * Substitutable, and the serializer writes and reads them in that same order. Copy, Replace and
 * the nested Builder each produce a new node through OraEmit instead of changing an existing one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	// <BEGIN ITEM>
	public class OraAlterTypeConvertToSubstitutable : SqlCompound
	{
		/// <summary>
		/// Convert and To are SqlKeyword while Substitutable is an OraKeyword, and the serializer
		/// casts each value it reads to the matching type.
		/// </summary>
		public readonly SqlKeyword Convert;
		public readonly SqlKeyword To;
		public readonly OraKeyword Substitutable;
		public const string NodeName = "AlterTypeConvertToSubstitutable";

		#region BEGIN CLASS BODY
		// <BEGIN MEMBER CLASS: OraAlterTypeConvertToSubstitutable>
		
		// concrete constructor 1
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeConvertToSubstitutable(SqlKeyword convert, SqlKeyword to, OraKeyword substitutable)
			: this((MemberValidation(convert, to, substitutable) ? convert : null), to, substitutable, 0)
		{
		}

		/// <summary>
		/// Checks the members in declaration order and names only the first null one; with convert
		/// set and both to and substitutable null, the exception names "To". Unlike the
		/// single-member guard in the cascade clause, the internal constructors call this every
		/// time.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword convert, SqlKeyword to, OraKeyword substitutable)
		{
			var memberName = convert == null? "Convert" : to == null? "To" : substitutable == null? "Substitutable" : null;
			if (memberName != null) throw new System.ArgumentNullException(memberName, "OraAlterTypeConvertToSubstitutable must not contain null members.");
			return true;
		}
		
		// concrete constructor 2
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeConvertToSubstitutable(SqlKeyword convert, SqlKeyword to, OraKeyword substitutable, int __filler)
			: base( 0)
		{
			// Reading InitToken depends on the static constructor, which copies the token from
			// OraLanguageServices. There is no null check here, since the serializer enters
			// through this overload.
			_ = InitToken;
			Convert = convert;
			To = to;
			Substitutable = substitutable;
		}

		// concrete constructor 3
		[ExcludeFromCodeCoverage]
		internal OraAlterTypeConvertToSubstitutable(SqlKeyword convert, SqlKeyword to, OraKeyword substitutable, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(convert, to, substitutable) ? convert : null), to, substitutable)
		{
		}
		
		// concrete constructor 4
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeConvertToSubstitutable(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword convert, SqlKeyword to, OraKeyword substitutable) : base(ref locationInfo, false)
		{
			// Location-carrying variant: the base stores locationInfo with the error flag set to
			// false.
			_ = InitToken;
			Convert = convert;
			To = to;
			Substitutable = substitutable;
		}
		
		// error-node constructor 1 (explicit)
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeConvertToSubstitutable(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			// Error nodes keep all three keywords null; only the base location and the error flag
			// are set.
			_ = InitToken;
		}

		// error-node constructor 2 (implicit)
		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeConvertToSubstitutable(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		// error-node constructor 3 (move)
		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeConvertToSubstitutable(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		// copy constructor
		[ExcludeFromCodeCoverage]
		protected OraAlterTypeConvertToSubstitutable(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get{ return OraConstants.AlterTypeConvertToSubstitutable; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// Indexes 0 to 2 map to Convert, To and Substitutable; anything else throws
			// ArgumentException, so SlotCount must stay 3.
			switch (index)
			{
				case 0: return slot.Fill(Convert);
				case 1: return slot.Fill(To);
				case 2: return slot.Fill(Substitutable);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{ get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraAlterTypeConvertToSubstitutable, OraAlterTypeConvertToSubstitutable.Builder> Factory
		{
			// Created on first access and cached in the static factory field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OraAlterTypeConvertToSubstitutable Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// With no optional parts, there is nothing to override: the copy reuses the same three
			// keywords and is then registered through TrackCopy.
			var copy = OraEmit.Instance.CreateAlterTypeConvertToSubstitutable(Convert, To, Substitutable);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each keyword goes through the replacer context, and a new node is built from the
			// results.
			return OraEmit.Instance.CreateAlterTypeConvertToSubstitutable(ctx.Apply(Convert), ctx.Apply(To), ctx.Apply(Substitutable));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

		private static NodeFactory factory;
		#endregion

		private static readonly Nil InitToken;

		static OraAlterTypeConvertToSubstitutable()
		{
			InitToken = OraLanguageServices.InitToken;
		} 

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraAlterTypeConvertToSubstitutable, Builder>
		{
			protected override OraAlterTypeConvertToSubstitutable CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraAlterTypeConvertToSubstitutable(ref location);
			}
			protected override OraAlterTypeConvertToSubstitutable CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new OraAlterTypeConvertToSubstitutable(text);
			}
			public override Builder CreateBuilder(OraAlterTypeConvertToSubstitutable node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraAlterTypeConvertToSubstitutable>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The order Convert, To, Substitutable must match the reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(OraAlterTypeConvertToSubstitutable node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Convert);
				ctx.Write(node.To);
				ctx.Write(node.Substitutable);
			}
			protected override OraAlterTypeConvertToSubstitutable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Each cast throws InvalidCastException if the stream holds a node of another type
				// at that position. The unchecked overload stores null keywords without
				// validation.
				return new OraAlterTypeConvertToSubstitutable((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276723778311618;

		// <BEGIN MEMBER CLASS: Builder>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterTypeConvertToSubstitutable>
		{
			/// <summary>
			/// The builder carries no member fields, since the node has no optional parts to set.
			/// </summary>
			public Builder(OraAlterTypeConvertToSubstitutable origin = null) : base(origin)
			{
			}

			public override int TypeId { get { return OraConstants.AlterTypeConvertToSubstitutable; } }
			protected override OraAlterTypeConvertToSubstitutable BuildImpl()
			{
				// With an origin, the node is copied unchanged and tracked by CopyTrackerToken.
				// Otherwise OraEmit builds it from Comments alone, and an ArgumentNullException
				// from that call is rethrown as a missing-member exception.
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.AlterTypeConvertToSubstitutable(this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}// </END MEMBER CLASS: Builder>
	// <END MEMBER CLASS: OraAlterTypeConvertToSubstitutable>
	// <END MEMBER BODY: OraAlterTypeConvertToSubstitutable>
}// </END ITEM>
