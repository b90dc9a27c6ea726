/*
 * Represents a mismatch value made of two keywords, Missing and Data, as one concrete kind of
 * OraOnMismatchValue in the shared AST framework. Nodes are immutable, and new ones come from
 * OraEmit through Copy, Replace or the Builder. The internal constructors validate both keywords,
 * while the filler constructor used by deserialization does not. Slot access, Replace and the
 * serializer all treat Missing as the first child and Data as the second.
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

	public class OraMissingData : OraOnMismatchValue
	{
		/// <summary>
		/// MemberValidation is called inside the argument list because no statement may run before
		/// this(...); it throws or returns true, so missing is always passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraMissingData(OraKeyword missing, SqlKeyword data) : this(MemberValidation(missing, data) ? missing : default(OraKeyword), data, 0)
		{
		}

		/// <summary>
		/// Checks Missing first, so when both are null the exception names "Missing".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword missing, SqlKeyword data)
		{
			var __missingMemberName = missing is null ? "Missing" : data is null ? "Data" : default(string);
			if(!(__missingMemberName is null))
			{
				throw new ArgumentNullException(__missingMemberName, "OraMissingData must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The int parameter only separates this unchecked overload from the validating one, which
		/// takes the same two keyword types.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraMissingData(OraKeyword missing, SqlKeyword data, int __filler) : base(0)
		{
			this.Missing = missing;
			this.Data = data;
		}

		[ExcludeFromCodeCoverage]
		internal OraMissingData(OraKeyword missing, SqlKeyword data, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(missing, data) ? missing : default(OraKeyword), data)
		{
		}

		/// <summary>
		/// Passes false for isError, unlike the error-node constructors below, which pass true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraMissingData(ref LocationInfo locationInfo, OraKeyword missing, SqlKeyword data) : base(ref locationInfo, false)
		{
			this.Missing = missing;
			this.Data = data;
		}

		[ExcludeFromCodeCoverage]
		protected OraMissingData(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraMissingData(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraMissingData(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraMissingData(PlainAtom node) : base(node)
		{
		}

		public const string NodeName = "MissingData";

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.MissingData; }
		}

		/// <summary>
		/// Index 0 is Missing and index 1 is Data; any other index throws, consistent with
		/// SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
			{
				return slot.Fill(this.Missing);
			}
			if(index == 1)
			{
				return slot.Fill(this.Data);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		public readonly OraKeyword Missing;

		public readonly SqlKeyword Data;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraMissingData, OraMissingData.Builder>
		{
			protected override OraMissingData CreateErrorNode(ref LocationInfo location)
			{
				return new OraMissingData(ref location);
			}

			protected override OraMissingData CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraMissingData(text);
			}

			public override OraMissingData.Builder CreateBuilder(OraMissingData node)
			{
				return new OraMissingData.Builder(node);
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// Created lazily once, then returned on each access.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraMissingData, OraMissingData.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Takes no replacement members, so the copy always has the same two keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraMissingData Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateMissingData(this.Missing, this.Data);
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node from the results of ctx.Apply on each keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateMissingData(ctx.Apply(Missing), ctx.Apply(Data));
		}

		private const long uniqueKey = 639276723779783621;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraMissingData>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraMissingData node, SerializerContext ctx)
			{
				ctx.Write(node.Missing);
				ctx.Write(node.Data);
			}

			/// <summary>
			/// Arguments are read left to right, matching the Missing-then-Data order that
			/// WriteChildren writes.
			/// </summary>
			protected override OraMissingData CreateObject(SerializerContext ctx)
			{
				return new OraMissingData((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Holds no members of its own, so it cannot give a node new keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraMissingData>
		{
			public Builder(OraMissingData origin = default(OraMissingData)) : base(origin)
			{
			}

			public override int TypeId
			{
				get { return OraConstants.MissingData; }
			}

			/// <summary>
			/// With an origin, returns a tracked copy of it. Otherwise only the comments go to
			/// OraEmit.MissingData, and an ArgumentNullException is turned into the builder's
			/// missing-member exception.
			/// </summary>
			protected override OraMissingData BuildImpl()
			{
				if(!(this.Origin is null))
				{
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.MissingData(this.Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
