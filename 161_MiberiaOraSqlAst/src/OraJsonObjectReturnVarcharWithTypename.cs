// Added: the first commit uses this node class (OraEmit's factories, the delegate provider, the AMG
// matchers, the parser and callers take it) but does not hold it; written from its callers, in the form of
// the other node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// RETURNING data_type WITH TYPENAME of a JSON_OBJECT constructor.
	/// </summary>
	public class OraJsonObjectReturnVarcharWithTypename : OraJsonValueReturnType
	{
		/// <summary>
		/// With and Typename are assigned once, by the member constructors; DataType is passed on
		/// to the base class, which holds it.
		/// </summary>
		public readonly SqlKeyword With;
		public readonly OraKeyword Typename;

		/// <summary>
		/// Hides the base class's NodeName with the name of this node kind.
		/// </summary>
		public new const string NodeName = "JsonObjectReturnVarcharWithTypename";
		/// <summary>
		/// Created on the first read of Factory and reused on every later read.
		/// </summary>
		private static NodeFactory factory;
		private const long uniqueKey = 639368362461997674L;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, before the chained
		/// constructor, so a null member throws before any field is set. It either returns true or
		/// throws, so the default branch of the conditional is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJsonObjectReturnVarcharWithTypename(SqlDataType dataType, SqlKeyword @with, OraKeyword typename) : this(MemberValidation(dataType, @with, typename) ? dataType : default(SqlDataType), @with, typename, 0)
		{
		}

		/// <summary>
		/// Members are checked in declaration order and only the first null one is named in the
		/// exception. For example, a null With together with a null Typename gives the parameter
		/// name "With".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlDataType dataType, SqlKeyword @with, OraKeyword typename)
		{
			string missingMember =
				dataType == null ? "DataType" :
				@with == null ? "With" :
				typename == null ? "Typename" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraJsonObjectReturnVarcharWithTypename must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the members without validation. The trailing int only keeps this signature apart
		/// from the validating constructor. Serializer.CreateObject builds its nodes through this
		/// one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraJsonObjectReturnVarcharWithTypename(SqlDataType dataType, SqlKeyword @with, OraKeyword typename, int __filler) : base(dataType, 0)
		{
			With = @with;
			Typename = typename;
		}

		/// <summary>
		/// Applies the same validation as the first constructor, but the base also receives the
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJsonObjectReturnVarcharWithTypename(SqlDataType dataType, SqlKeyword @with, OraKeyword typename, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(dataType, @with, typename) ? dataType : default(SqlDataType), @with, typename)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonObjectReturnVarcharWithTypename(ref LocationInfo locationInfo, SqlDataType dataType, SqlKeyword @with, OraKeyword typename) : base(ref locationInfo, dataType)
		{
			With = @with;
			Typename = typename;
		}

		/// <summary>
		/// The error-node constructors leave With and Typename unassigned. The base receives an
		/// error flag, raw text or a node instead of members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraJsonObjectReturnVarcharWithTypename(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraJsonObjectReturnVarcharWithTypename(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// NodeFactory.CreateErrorNode uses this constructor, which passes true to the base as the
		/// error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraJsonObjectReturnVarcharWithTypename(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonObjectReturnVarcharWithTypename(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.JsonObjectReturnVarcharWithTypename;

		/// <summary>
		/// Valid indexes are 0 to 2, in the order DataType, With, Typename. Any other index throws
		/// an ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(DataType);
				case 1: return slot.Fill(With);
				case 2: return slot.Fill(Typename);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of indexes that GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<OraJsonObjectReturnVarcharWithTypename, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null dataType keeps the node's current one, and With and Typename are always taken
		/// from this node. The copy is created through OraEmit and then registered with TrackCopy
		/// using the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraJsonObjectReturnVarcharWithTypename Copy(SqlDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraJsonObjectReturnVarcharWithTypename copy = OraEmit.Instance.CreateJsonObjectReturnVarcharWithTypename(dataType ?? DataType, With, Typename);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each of the three children goes through the replacer context, and the node is rebuilt
		/// from the results through OraEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateJsonObjectReturnVarcharWithTypename(ctx.Apply(DataType), ctx.Apply(With), ctx.Apply(Typename));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraJsonObjectReturnVarcharWithTypename, Builder>
		{
			protected override OraJsonObjectReturnVarcharWithTypename CreateErrorNode(ref LocationInfo location)
			{
				return new OraJsonObjectReturnVarcharWithTypename(ref location);
			}

			protected override OraJsonObjectReturnVarcharWithTypename CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraJsonObjectReturnVarcharWithTypename(text);
			}

			public override Builder CreateBuilder(OraJsonObjectReturnVarcharWithTypename node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The MEF Export attribute makes this class discoverable as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraJsonObjectReturnVarcharWithTypename>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The children are written in the same order that CreateObject reads them. Changing
			/// one order without the other would put values into the wrong members.
			/// </summary>
			protected override void WriteChildren(OraJsonObjectReturnVarcharWithTypename node, SerializerContext ctx)
			{
				ctx.Write<SqlDataType>(node.DataType);
				ctx.Write<SqlKeyword>(node.With);
				ctx.Write<OraKeyword>(node.Typename);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the three Read calls yield DataType, With
			/// and Typename in their written order. The unvalidated constructor takes them as they
			/// are.
			/// </summary>
			protected override OraJsonObjectReturnVarcharWithTypename CreateObject(SerializerContext ctx)
			{
				return new OraJsonObjectReturnVarcharWithTypename((SqlDataType)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraJsonObjectReturnVarcharWithTypename>
		{
			private SqlDataType dataType;
			private SqlKeyword @with;
			private OraKeyword typename;

			/// <summary>
			/// A builder started from a node preloads that node's three members. Without an origin
			/// they stay null until they are set.
			/// </summary>
			public Builder(OraJsonObjectReturnVarcharWithTypename origin = null) : base(origin)
			{
				if (origin != null)
				{
					dataType = origin.DataType;
					@with = origin.With;
					typename = origin.Typename;
				}
			}

			public override int TypeId => OraConstants.JsonObjectReturnVarcharWithTypename;

			public SqlDataType DataType
			{
				get => dataType;
				// Each setter checks that the builder is not read-only before assigning, and marks
				// the builder modified afterwards.
				set
				{
					CheckReadOnly();
					dataType = value;
					SetModified();
				}
			}

			public SqlKeyword With
			{
				get => @with;
				set
				{
					CheckReadOnly();
					@with = value;
					SetModified();
				}
			}

			public OraKeyword Typename
			{
				get => typename;
				set
				{
					CheckReadOnly();
					typename = value;
					SetModified();
				}
			}

			protected override OraJsonObjectReturnVarcharWithTypename BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(dataType, CopyTrackerToken);
				}
				// With no origin, the node is created from the builder's fields. Any
				// ArgumentNullException from that creation is replaced by the exception that
				// GetMissingMemberException returns.
				try
				{
					return OraEmit.Instance.CreateJsonObjectReturnVarcharWithTypename(dataType, @with, typename);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
