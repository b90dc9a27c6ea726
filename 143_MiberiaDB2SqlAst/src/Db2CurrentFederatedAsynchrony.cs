/*
 * Represents a SQL expression node whose three keyword children are Current, FEDERATED and
 * ASYNCHRONY. Nodes built through the validating internal constructors are checked by
 * MemberValidation, while deserialization and the error-node constructors assign fields directly.
 * GetSlot exposes the children by position in declaration order, and serialization, Copy and
 * Replace follow that same sequence. Copies and replacements are produced by Db2Emit. The cached
 * NodeFactory creates error nodes and Builders, and a Builder returns either a tracked copy of its
 * origin or a node emitted from its Comments.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Represents a node in the Abstract Syntax Tree.
	/// </summary>
	public class Db2CurrentFederatedAsynchrony : SqlExpr, IDb2Ast
	{
		public readonly SqlKeyword Current;

		public readonly Db2Keyword FEDERATED;

		public readonly Db2Keyword ASYNCHRONY;

		/// <summary>
		/// The name of the represented node in an AST textual format.
		/// </summary>
		public const string NodeName = "CurrentFederatedAsynchrony";

		/// <summary>
		/// Filled by the static constructor from Db2LanguageServices.InitToken; each instance
		/// constructor touches it so that shared initialization has happened before a node is
		/// built.
		/// </summary>
		private static readonly Nil InitToken;

		#region Constructors

		/// <summary>
		/// Can only return true, since any null child throws first; returning a bool lets it run
		/// inside the `this(...)` initializer below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword current, Db2Keyword fEDERATED, Db2Keyword aSYNCHRONY)
		{
			// The nested conditional reports only the first null child in field order. For
			// example, if both fEDERATED and aSYNCHRONY are null, the exception names "FEDERATED".
			var errorMember = current == null ? nameof(Current)
			                : fEDERATED == null ? nameof(FEDERATED)
			                : aSYNCHRONY == null ? nameof(ASYNCHRONY)
			                : null;
			if (errorMember != null)
			{
				throw new ArgumentNullException(errorMember, "Db2CurrentFederatedAsynchrony must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// current is forwarded unchanged: the false branch of the conditional cannot be reached,
		/// because validation throws instead of returning false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentFederatedAsynchrony(SqlKeyword current, Db2Keyword fEDERATED, Db2Keyword aSYNCHRONY)
			: this(MemberValidation(current, fEDERATED, aSYNCHRONY) ? current : null, fEDERATED, aSYNCHRONY, 0)
		{
		}
		/// <summary>
		/// The unused int exists only to give this constructor a distinct signature. It sets the
		/// children without validation, and Serializer.CreateObject relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentFederatedAsynchrony(SqlKeyword current, Db2Keyword fEDERATED, Db2Keyword aSYNCHRONY, int __filler) : base(0)
		{
			_ = InitToken; Current = current; FEDERATED = fEDERATED; ASYNCHRONY = aSYNCHRONY;
		}

		[ExcludeFromCodeCoverage]
		internal Db2CurrentFederatedAsynchrony(SqlKeyword current, Db2Keyword fEDERATED, Db2Keyword aSYNCHRONY, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(current, fEDERATED, aSYNCHRONY) ? current : null, fEDERATED, aSYNCHRONY)
		{
		}
		/// <summary>
		/// Stores a location with the error flag false, so this is a regular node tied to its
		/// source position.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentFederatedAsynchrony(ref LocationInfo locationInfo, SqlKeyword current, Db2Keyword fEDERATED, Db2Keyword aSYNCHRONY) : base(ref locationInfo, false)
		{
			_ = InitToken; Current = current; FEDERATED = fEDERATED; ASYNCHRONY = aSYNCHRONY;
		}

		/// <summary>
		/// Only the base state is set here; all three children remain null whatever isError says.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentFederatedAsynchrony(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Creates an error node from raw text, with no children assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentFederatedAsynchrony(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Hard-codes the error flag to true, with the children left null; NodeFactory calls it
		/// when a location is all that is known.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentFederatedAsynchrony(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2CurrentFederatedAsynchrony(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		#endregion

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.CurrentFederatedAsynchrony;

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Positions 0, 1 and 2 line up with SlotCount and with the field order; any other
			// value throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Current);
				case 1: return slot.Fill(FEDERATED);
				case 2: return slot.Fill(ASYNCHRONY);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <inheritdoc/>
		protected override Precedence Precedence => Precedence.Atomic;

		/// <summary>
		/// Created on the first read of Factory and kept for all later reads.
		/// </summary>
		private static NodeFactory factory = null;

		/// <summary>
		/// A node factory that is aware of the semantics of the node
		/// it creates, as defined by the <see cref="GetSlot"/> method.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2CurrentFederatedAsynchrony, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Creates a copy of this instance using the factory.
		/// </summary>
		/// <param name="trackerTokenSource">An optional copy tracker source.</param>
		/// <returns>A copy of this instance using the factory.</returns>
		/// <seealso cref="Db2Emit"/>
		[ExcludeFromCodeCoverage]
		public Db2CurrentFederatedAsynchrony Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Builds the copy with Db2Emit from the existing child references, then lets TrackCopy
			// associate it with the optional tracker source.
			var res = Db2Emit.Instance.CreateCurrentFederatedAsynchrony(Current, FEDERATED, ASYNCHRONY);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply runs on each child before the node is re-emitted, so replacements inside
			// any child appear in the returned node.
			return Db2Emit.Instance.CreateCurrentFederatedAsynchrony(ctx.Apply(Current), ctx.Apply(FEDERATED), ctx.Apply(ASYNCHRONY));
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2CurrentFederatedAsynchrony, Builder>
		{
			protected override Db2CurrentFederatedAsynchrony CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CurrentFederatedAsynchrony(ref location);
			}

			protected override Db2CurrentFederatedAsynchrony CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CurrentFederatedAsynchrony(text);
			}

			public override Builder CreateBuilder(Db2CurrentFederatedAsynchrony node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CurrentFederatedAsynchrony>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2CurrentFederatedAsynchrony node, SerializerContext ctx)
			{
				// Must stay in step with CreateObject, which reads children back in exactly this
				// order and casts them by position.
				ctx.Write(node.Current);
				ctx.Write(node.FEDERATED);
				ctx.Write(node.ASYNCHRONY);
			}

			protected override Db2CurrentFederatedAsynchrony CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so each Read call receives the child
				// written at the same position. Passing 0 picks the constructor that skips null
				// checks.
				return new Db2CurrentFederatedAsynchrony((SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), (Db2Keyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Returned by Serializer.Key as this node type's serializer identifier.
		/// </summary>
		private const long uniqueKey = 639276723740605549L;

		/// <summary>
		/// A builder is a tool that allows changes in a part
		/// of an AST hierarchy, providing operations that can be used by an author to partially copy and update
		/// an AST with a similar structure to another AST of the same type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2CurrentFederatedAsynchrony>
		{
			public Builder(Db2CurrentFederatedAsynchrony origin = null)
				: base(origin)
			{
			}

			/// <inheritdoc/>
			public override int TypeId => Db2Constants.CurrentFederatedAsynchrony;

			/// <inheritdoc/>
			protected override Db2CurrentFederatedAsynchrony BuildImpl()
			{
				// When the builder wraps an existing node, the result is a copy of it tracked with
				// CopyTrackerToken.
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					// With no origin, Db2Emit builds the node from the builder's Comments. Any
					// ArgumentNullException raised by that call is rethrown through
					// GetMissingMemberException.
					return Db2Emit.Instance.CurrentFederatedAsynchrony(Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}

		/// <summary>
		/// Executes once before the type is first used, storing the token that every instance
		/// constructor reads.
		/// </summary>
		static Db2CurrentFederatedAsynchrony()
		{
			InitToken = Db2LanguageServices.InitToken;
		}
	}
}
