/*
 * Represents a mismatch value built from two SQL keywords, Type and Error, as a concrete
 * OraOnMismatchValue in the shared AST framework. Nodes never change after construction, and Copy,
 * Replace and the Builder produce new ones through OraEmit. The internal constructors reject null
 * keywords, while the filler-tagged one used by the serializer accepts whatever it is given. The
 * child order, Type then Error, is shared by GetSlot, Replace, WriteChildren and CreateObject.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	public class OraTypeError : OraOnMismatchValue
	{
		/// <summary>
		/// The null check is placed in the argument expression because C# runs nothing before
		/// this(...); it throws or returns true, so type always passes through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraTypeError(SqlKeyword type, SqlKeyword error) : this(MemberValidation(type, error) ? type : default(SqlKeyword), error, 0)
		{
		}

		/// <summary>
		/// Type is checked first: with both keywords null, the exception names "Type".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword type, SqlKeyword error)
		{
			var __missingMemberName = type is null ? "Type" : error is null ? "Error" : default(string);
			if(!(__missingMemberName is null))
			{
				throw new ArgumentNullException(__missingMemberName, "OraTypeError must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The unused int keeps this unchecked constructor from colliding with the validating one
		/// of the same keyword types.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTypeError(SqlKeyword type, SqlKeyword error, int __filler) : base(0)
		{
			this.Type = type;
			this.Error = error;
		}

		[ExcludeFromCodeCoverage]
		internal OraTypeError(SqlKeyword type, SqlKeyword error, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(type, error) ? type : default(SqlKeyword), error)
		{
		}

		/// <summary>
		/// Builds a non-error node at the given location; the constructors below that create error
		/// nodes pass true instead.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTypeError(ref LocationInfo locationInfo, SqlKeyword type, SqlKeyword error) : base(ref locationInfo, false)
		{
			this.Type = type;
			this.Error = error;
		}

		[ExcludeFromCodeCoverage]
		protected OraTypeError(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraTypeError(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraTypeError(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraTypeError(PlainAtom node) : base(node)
		{
		}

		public const string NodeName = "TypeError";

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.TypeError; }
		}

		/// <summary>
		/// Slot 0 holds Type and slot 1 holds Error; other indexes throw, so SlotCount stays 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
			{
				return slot.Fill(this.Type);
			}
			if(index == 1)
			{
				return slot.Fill(this.Error);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		public readonly SqlKeyword Type;

		public readonly SqlKeyword Error;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraTypeError, OraTypeError.Builder>
		{
			protected override OraTypeError CreateErrorNode(ref LocationInfo location)
			{
				return new OraTypeError(ref location);
			}

			protected override OraTypeError CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraTypeError(text);
			}

			public override OraTypeError.Builder CreateBuilder(OraTypeError node)
			{
				return new OraTypeError.Builder(node);
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// The NodeFactory is built on first use and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraTypeError, OraTypeError.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Carries both keywords over as they are and hands the result to TrackCopy with the
		/// optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraTypeError Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateTypeError(this.Type, this.Error);
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies ctx to each keyword and emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateTypeError(ctx.Apply(Type), ctx.Apply(Error));
		}

		private const long uniqueKey = 639276723779786471;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraTypeError>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraTypeError node, SerializerContext ctx)
			{
				ctx.Write(node.Type);
				ctx.Write(node.Error);
			}

			/// <summary>
			/// The first Read yields Type and the second Error, since arguments are evaluated left
			/// to right, matching WriteChildren.
			/// </summary>
			protected override OraTypeError CreateObject(SerializerContext ctx)
			{
				return new OraTypeError((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Stores no keywords, so building without an origin cannot supply Type or Error from here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraTypeError>
		{
			public Builder(OraTypeError origin = default(OraTypeError)) : base(origin)
			{
			}

			public override int TypeId
			{
				get { return OraConstants.TypeError; }
			}

			/// <summary>
			/// A set origin is copied with the builder's tracker token; otherwise OraEmit.TypeError
			/// gets only the comments, and an ArgumentNullException becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override OraTypeError BuildImpl()
			{
				if(!(this.Origin is null))
				{
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.TypeError(this.Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
