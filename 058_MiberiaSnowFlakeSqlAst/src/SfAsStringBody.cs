/*
 * Immutable syntax-tree node for a routine body written as the AS keyword followed by a string,
 * holding the keyword in Aas and the string in Body. The internal constructors check both members
 * for null before handing off to protected constructors that only assign fields, while the error
 * constructors leave both members unset. GetSlot and SlotCount expose the children by index in the
 * order Aas then Body, and the nested Serializer writes and reads them in that same order. Copy,
 * Replace and the nested Builder never change a node; each produces a new one through SfEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// <pre>as_string_body ::= AS string_literal ;</pre>
	/// </summary>
	public class SfAsStringBody : SqlRoutineBody
	{
		public readonly SqlKeyword Aas;
		public readonly SfProcedureBodyString Body;

		public const string NodeName = "AsStringBody";

		private static readonly Nil InitToken = SfLanguageServices.InitToken;

		private const long uniqueKey = 639276724022964854L;

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so a null member throws before
		/// any field is assigned; since it returns true or throws, the ternary always passes aas
		/// through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfAsStringBody(SqlKeyword aas, SfProcedureBodyString body) :
			this(MemberValidation(aas, body) ? aas : default, body, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword aas, SfProcedureBodyString body)
		{
			// The checks run in field order, so when both members are null the exception names Aas
			// only.
			string param =
				(null == aas) ? nameof(Aas) :
				(null == body) ? nameof(Body) :
				default;

			if (null != param)
				throw new ArgumentNullException(paramName: param, message: "SfAsStringBody must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused __filler argument only separates this overload from the validating internal
		/// one with the same member types; the Serializer calls it with 0, so deserialized nodes
		/// skip the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfAsStringBody(SqlKeyword aas, SfProcedureBodyString body, int __filler) :
			base(0)
		{
			// Reading the static field makes sure this class's static initialization, which copies
			// SfLanguageServices.InitToken, has run before the node is used.
			_ = InitToken;
			Aas = aas;
			Body = body;
		}

		[ExcludeFromCodeCoverage]
		internal SfAsStringBody(SqlKeyword aas, SfProcedureBodyString body, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(aas, body) ? aas : default, body)
		{ }

		[ExcludeFromCodeCoverage]
		protected SfAsStringBody(ref LocationInfo locationInfo, SqlKeyword aas, SfProcedureBodyString body) :
			base(ref locationInfo, false)
		{
			_ = InitToken;
			Aas = aas;
			Body = body;
		}
		/// <summary>
		/// Aas and Body stay null here whatever isError is, so code reading them must allow null on
		/// such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfAsStringBody(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SfAsStringBody(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Always passes true as the error flag; NodeFactory.CreateErrorNode uses this overload for
		/// error nodes at a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfAsStringBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected SfAsStringBody(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		#region Pliant Generated Code

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SfConstants.AsStringBody; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Aas and 1 is Body, matching SlotCount of 2; any other index throws
			// ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Aas);
				case 1: return slot.Fill(Body);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		private static Zenletia.Common.AST.Factory<SfAsStringBody, Builder> factory;
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SfAsStringBody, Builder> Factory
		{
			// The factory is created on first access and the same instance is returned afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SfAsStringBody, Builder>
		{
			protected override SfAsStringBody CreateErrorNode(ref LocationInfo location)
			{
				return new SfAsStringBody(ref location);
			}
			protected override SfAsStringBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfAsStringBody(text);
			}
			public override Builder CreateBuilder(SfAsStringBody node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Queries a copy of this instance.
		/// </summary>
		/// <returns>A <see cref="SfAsStringBody"/> representing the copy of this instance.</returns>
		[ExcludeFromCodeCoverage]
		public SfAsStringBody Copy(
			SfProcedureBodyString body = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Aas is always taken from this node and a null body keeps the current one, so Copy
			// can replace Body but never clear it; TrackCopy then links the new node to this one.
			var result = SfEmit.Instance.CreateAsStringBody(
				this.Aas,
				body ?? this.Body);

			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child goes through the context in slot order and a new node is built from the
			// results.
			return SfEmit.Instance.CreateAsStringBody(
				ctx.Apply(this.Aas),
				ctx.Apply(this.Body));
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SfLanguageServices.Instance; }
		}
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfAsStringBody>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SfAsStringBody node, SerializerContext ctx)
			{
				ctx.Write(node.Aas);
				ctx.Write(node.Body);
			}

			protected override SfAsStringBody CreateObject(SerializerContext ctx)
			{
				// Reads must follow the order WriteChildren used, Aas then Body, or the casts get
				// the wrong objects.
				return new SfAsStringBody(
					(SqlKeyword)ctx.Read(),
					(SfProcedureBodyString)ctx.Read(),
					0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfAsStringBody>
		{
			public Builder(SfAsStringBody origin = null) :
				base(origin)
			{
				// Only Body is copied from the origin, since the builder has no Aas member.
				if (null != origin)
				{
					this.body = origin.Body;
				}
			}
			public override int TypeId
			{
				get { return SfConstants.AsStringBody; }
			}

			private SfProcedureBodyString body;
			public SfProcedureBodyString Body
			{
				get { return this.body; }
				set
				{
					// Null is accepted only when editing an existing node; BuildImpl then passes
					// the null to Copy, which keeps the origin's Body.
					if (null == Origin && null == value)
						throw new ArgumentNullException("value", "Body value can't be null.");
					this.body = value;
					SetModified();
				}
			}

			protected override SfAsStringBody BuildImpl()
			{
				// With an origin the result is a copy; otherwise SfEmit.AsStringBody builds a new
				// node from body and the collected comments, and an ArgumentNullException, such as
				// one for an unset Body, is rethrown as the exception from
				// GetMissingMemberException.
				if (null != this.Origin)
					return this.Origin.Copy(body: this.body, trackerTokenSource: this.CopyTrackerToken);
				try
				{
					return SfEmit.Instance.AsStringBody(
						body: this.body,
						comments: this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion Pliant Generated Code
	}
}
