// Added: the generated half of the partial node class whose members Statement.DDL.Index.cs declares (the
// first commit holds only that half; OraEmit's factories, the delegate provider, the AMG matchers and the
// parser take the class); written in the form of the other node classes of this part.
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
	/// Oracle LOCAL clause of a domain index with optional partition parameters.
	/// </summary>
	public partial class OraLocalDomainIndexClause : OraCompound
	{


		/// <summary>
		/// Hides the base class's NodeName with the name of this node kind.
		/// </summary>
		public new const string NodeName = "LocalDomainIndexClause";
		/// <summary>
		/// Created on the first read of Factory and reused on every later read.
		/// </summary>
		private static NodeFactory factory;
		private const long uniqueKey = 639342019555300845L;

		/// <summary>
		/// Only Local is required, while the parentheses and the parameter sequence are Option
		/// values that may be absent. Validation runs in the constructor initializer, so a null
		/// Local throws before chaining. The default branch is never taken, because
		/// MemberValidation returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLocalDomainIndexClause(SqlKeyword local, Option<SqlPunctuator> lpar, Option<OraPartitionODCIParametersSeq> partitionODCIParametersSeq, Option<SqlPunctuator> rpar) : this(MemberValidation(local, lpar, partitionODCIParametersSeq, rpar) ? local : default(SqlKeyword), lpar, partitionODCIParametersSeq, rpar, 0)
		{
		}

		/// <summary>
		/// Only Local is checked against null, so the three Option arguments pass unchecked. A null
		/// Local gives the parameter name "Local".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword local, Option<SqlPunctuator> lpar, Option<OraPartitionODCIParametersSeq> partitionODCIParametersSeq, Option<SqlPunctuator> rpar)
		{
			string missingMember =
				local == null ? "Local" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraLocalDomainIndexClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores all four members with no check. The trailing int only tells this overload apart
		/// from the validating one, and Serializer.CreateObject builds through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLocalDomainIndexClause(SqlKeyword local, Option<SqlPunctuator> lpar, Option<OraPartitionODCIParametersSeq> partitionODCIParametersSeq, Option<SqlPunctuator> rpar, int __filler) : base(0)
		{
			Local = local;
			Lpar = lpar;
			PartitionODCIParametersSeq = partitionODCIParametersSeq;
			Rpar = rpar;
		}

		/// <summary>
		/// Validates Local like the first constructor, and also passes the source location to the
		/// base with the error flag false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLocalDomainIndexClause(SqlKeyword local, Option<SqlPunctuator> lpar, Option<OraPartitionODCIParametersSeq> partitionODCIParametersSeq, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(local, lpar, partitionODCIParametersSeq, rpar) ? local : default(SqlKeyword), lpar, partitionODCIParametersSeq, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLocalDomainIndexClause(ref LocationInfo locationInfo, SqlKeyword local, Option<SqlPunctuator> lpar, Option<OraPartitionODCIParametersSeq> partitionODCIParametersSeq, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
		{
			Local = local;
			Lpar = lpar;
			PartitionODCIParametersSeq = partitionODCIParametersSeq;
			Rpar = rpar;
		}

		/// <summary>
		/// The error-node constructors store no members. The location-only overload passes true as
		/// the error flag, and NodeFactory uses it and the text overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLocalDomainIndexClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLocalDomainIndexClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLocalDomainIndexClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLocalDomainIndexClause(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.LocalDomainIndexClause;

		/// <summary>
		/// Slot 0 fills Local directly. Slots 1 to 3 delegate to Option.Fill, which receives the
		/// slot by reference for the optional Lpar, PartitionODCIParametersSeq and Rpar. Any index
		/// outside 0 to 3 throws an ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Local);
				case 1: return Lpar.Fill(ref slot);
				case 2: return PartitionODCIParametersSeq.Fill(ref slot);
				case 3: return Rpar.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must match the four indexes that GetSlot accepts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<OraLocalDomainIndexClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Each optional argument defaults to null, which keeps this node's value, and a supplied
		/// Option replaces it. Local is always taken from this node. The copy comes from OraEmit
		/// and is registered with TrackCopy using the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLocalDomainIndexClause Copy(Option<SqlPunctuator>? lpar = null, Option<OraPartitionODCIParametersSeq>? partitionODCIParametersSeq = null, Option<SqlPunctuator>? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraLocalDomainIndexClause copy = OraEmit.Instance.CreateLocalDomainIndexClause(Local, lpar ?? Lpar, partitionODCIParametersSeq ?? PartitionODCIParametersSeq, rpar ?? Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each of the four children, optional ones included, goes through the replacer context
		/// before the clause is rebuilt through OraEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLocalDomainIndexClause(ctx.Apply(Local), ctx.Apply(Lpar), ctx.Apply(PartitionODCIParametersSeq), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLocalDomainIndexClause, Builder>
		{
			protected override OraLocalDomainIndexClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraLocalDomainIndexClause(ref location);
			}

			protected override OraLocalDomainIndexClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLocalDomainIndexClause(text);
			}

			public override Builder CreateBuilder(OraLocalDomainIndexClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The MEF Export attribute makes this class discoverable as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLocalDomainIndexClause>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Local is written with ctx.Write, and each optional member writes itself through
			/// Option.Serialize. The order Local, Lpar, PartitionODCIParametersSeq, Rpar must match
			/// the reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(OraLocalDomainIndexClause node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Local);
				node.Lpar.Serialize(ctx);
				node.PartitionODCIParametersSeq.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			/// <summary>
			/// Arguments are evaluated left to right, so ctx.Read and the three Option.Read calls
			/// consume the stream in the order it was written. The unchecked constructor takes the
			/// result.
			/// </summary>
			protected override OraLocalDomainIndexClause CreateObject(SerializerContext ctx)
			{
				return new OraLocalDomainIndexClause((SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<OraPartitionODCIParametersSeq>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Holds a mutable copy of the four members and produces a new clause from them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLocalDomainIndexClause>
		{
			private SqlKeyword local;
			private Option<SqlPunctuator> lpar;
			private Option<OraPartitionODCIParametersSeq> partitionODCIParametersSeq;
			private Option<SqlPunctuator> rpar;

			/// <summary>
			/// A builder started from an existing clause copies its four members. Without an
			/// origin, Local starts as null and the Options start at their default value.
			/// </summary>
			public Builder(OraLocalDomainIndexClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					local = origin.Local;
					lpar = origin.Lpar;
					partitionODCIParametersSeq = origin.PartitionODCIParametersSeq;
					rpar = origin.Rpar;
				}
			}

			public override int TypeId => OraConstants.LocalDomainIndexClause;

			/// <summary>
			/// Each setter checks that the builder is not read-only before assigning the value, and
			/// marks it modified afterwards.
			/// </summary>
			public SqlKeyword Local
			{
				get => local;
				set
				{
					CheckReadOnly();
					local = value;
					SetModified();
				}
			}

			public Option<SqlPunctuator> Lpar
			{
				get => lpar;
				set
				{
					CheckReadOnly();
					lpar = value;
					SetModified();
				}
			}

			public Option<OraPartitionODCIParametersSeq> PartitionODCIParametersSeq
			{
				get => partitionODCIParametersSeq;
				set
				{
					CheckReadOnly();
					partitionODCIParametersSeq = value;
					SetModified();
				}
			}

			public Option<SqlPunctuator> Rpar
			{
				get => rpar;
				set
				{
					CheckReadOnly();
					rpar = value;
					SetModified();
				}
			}

			protected override OraLocalDomainIndexClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(lpar, partitionODCIParametersSeq, rpar, CopyTrackerToken);
				}
				// Without an origin, the clause is created from the stored fields. An
				// ArgumentNullException from that creation, such as for a null Local, is replaced
				// by the exception that GetMissingMemberException returns.
				try
				{
					return OraEmit.Instance.CreateLocalDomainIndexClause(local, lpar, partitionODCIParametersSeq, rpar);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
