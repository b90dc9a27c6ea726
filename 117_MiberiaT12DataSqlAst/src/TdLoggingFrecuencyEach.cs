/*
 * Defines a concrete node under TdLoggingFrecuency that holds a single keyword child, with
 * validation, slot access, copying, replacement, serialization and a builder. The internal
 * constructors check the keyword through MemberValidation before chaining to protected
 * constructors that assign it. The error and text constructors leave the keyword null. Serializer
 * writes and reads the one child. Builder has no editable members, so building either copies an
 * origin node or asks TdEmit.Instance for a new one from the comments alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdLoggingFrecuencyEach: TdLoggingFrecuency
	{
		public readonly SqlKeyword Each;

		/// <summary>
		/// Hides the base class's NodeName constant, so the value read depends on the static type
		/// named in the access.
		/// </summary>
		public new const string NodeName = "LoggingFrecuencyEach";

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always forwards each
		/// unchanged to the assigning constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdLoggingFrecuencyEach(SqlKeyword each)
			: this(MemberValidation(each) ? each : null, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming "Each" when the keyword is null, and otherwise
		/// returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword each)
		{
			string memberName = (each == null) ? "Each" : null;
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "TdLoggingFrecuencyEach must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter separates this unchecked overload from the validated internal
		/// one. The serializer calls this overload directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLoggingFrecuencyEach(SqlKeyword each, int __filler)
			: base(0)
		{
			Each = each;
		}

		[ExcludeFromCodeCoverage]
		internal TdLoggingFrecuencyEach(SqlKeyword each, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(each) ? each : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingFrecuencyEach(ref LocationInfo locationInfo, SqlKeyword each)
			: base(ref locationInfo, false)
		{
			Each = each;
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingFrecuencyEach(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLoggingFrecuencyEach(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node: isError is passed as true, and Each stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdLoggingFrecuencyEach(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingFrecuencyEach(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.LoggingFrecuencyEach; }
		}

		/// <summary>
		/// Only index 0 is valid, which matches a SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Each);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static Factory<TdLoggingFrecuencyEach, Builder> factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdLoggingFrecuencyEach, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Takes no child overrides, so the copy always reuses Each. TrackCopy then records the
		/// copy against the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdLoggingFrecuencyEach Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TdEmit.Instance.CreateLoggingFrecuencyEach(
				this.Each);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes Each through ctx.Apply and rebuilds the node through TdEmit.Instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateLoggingFrecuencyEach(
				ctx.Apply(Each));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdLoggingFrecuencyEach, Builder>
		{
			protected override TdLoggingFrecuencyEach CreateErrorNode(ref LocationInfo location)
			{
				return new TdLoggingFrecuencyEach(ref location);
			}

			protected override TdLoggingFrecuencyEach CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdLoggingFrecuencyEach(text);
			}

			public override Builder CreateBuilder(TdLoggingFrecuencyEach node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723623764973L;

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<TdLoggingFrecuencyEach>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdLoggingFrecuencyEach node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Each);
			}

			/// <summary>
			/// Reads back the single keyword written by WriteChildren and passes it to the
			/// unchecked constructor.
			/// </summary>
			protected override TdLoggingFrecuencyEach CreateObject(SerializerContext ctx)
			{
				return new TdLoggingFrecuencyEach(
					(SqlKeyword)ctx.Read(),
					0);
			}

		}

		/// <summary>
		/// Has no member fields. BuildImpl relies only on Origin, Comments and CopyTrackerToken,
		/// which come from the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdLoggingFrecuencyEach>
		{
			public Builder(TdLoggingFrecuencyEach origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{ get { return TdConstants.LoggingFrecuencyEach; } }

			/// <summary>
			/// With an origin node, building copies it with CopyTrackerToken. Without an origin, it
			/// passes only Comments to TdEmit.Instance. An ArgumentNullException on that path is
			/// rethrown through GetMissingMemberException.
			/// </summary>
			protected override TdLoggingFrecuencyEach BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.LoggingFrecuencyEach(
						Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
