/*
 * Represents a SQL expression node with four keyword children: Current, IMPLICIT, XMLPARSE and
 * Option_. The first and last children are SqlKeyword, and the middle two are Db2Keyword. The
 * validating internal constructors reject a null child through MemberValidation, while the
 * serializer and error constructors assign fields directly. GetSlot, the serializer, Copy and
 * Replace all walk the children in the same four-position order, and Copy and Replace create their
 * results through Db2Emit. A cached NodeFactory supplies error nodes and Builders, and a Builder
 * copies its origin or emits a node from its Comments.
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
	public class Db2CurrentImplicitXmlparseOption : SqlExpr, IDb2Ast
	{
		public readonly SqlKeyword Current;

		public readonly Db2Keyword IMPLICIT;

		public readonly Db2Keyword XMLPARSE;

		public readonly SqlKeyword Option_;

		/// <summary>
		/// The name of the represented node in an AST textual format.
		/// </summary>
		public const string NodeName = "CurrentImplicitXmlparseOption";

		/// <summary>
		/// Set in the static constructor from Db2LanguageServices.InitToken; every instance
		/// constructor reads it so that shared language initialization precedes node creation.
		/// </summary>
		private static readonly Nil InitToken;

		#region Constructors

		/// <summary>
		/// Either returns true or throws, so it can be evaluated inside a constructor initializer's
		/// conditional before the chained constructor body runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword current, Db2Keyword iMPLICIT, Db2Keyword xMLPARSE, SqlKeyword option_)
		{
			// Checks the four children in field order and names only the first null. For example,
			// with iMPLICIT and xMLPARSE present but option_ null, the exception's parameter name
			// is "Option_".
			var errorMember = current == null ? nameof(Current)
			                : iMPLICIT == null ? nameof(IMPLICIT)
			                : xMLPARSE == null ? nameof(XMLPARSE)
			                : option_ == null ? nameof(Option_)
			                : null;
			if (errorMember != null)
			{
				throw new ArgumentNullException(errorMember, "Db2CurrentImplicitXmlparseOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Because validation either succeeds with true or throws, the conditional always forwards
		/// current itself to the chained constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentImplicitXmlparseOption(SqlKeyword current, Db2Keyword iMPLICIT, Db2Keyword xMLPARSE, SqlKeyword option_)
			: this(MemberValidation(current, iMPLICIT, xMLPARSE, option_) ? current : null, iMPLICIT, xMLPARSE, option_, 0)
		{
		}
		/// <summary>
		/// The int parameter only distinguishes this signature from the validating one. Children
		/// are stored without checks, and Serializer.CreateObject uses this path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentImplicitXmlparseOption(SqlKeyword current, Db2Keyword iMPLICIT, Db2Keyword xMLPARSE, SqlKeyword option_, int __filler) : base(0)
		{
			_ = InitToken; Current = current; IMPLICIT = iMPLICIT; XMLPARSE = xMLPARSE; Option_ = option_;
		}

		/// <summary>
		/// Validates all four children and then chains to the located constructor, keeping
		/// locationInfo passed by reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2CurrentImplicitXmlparseOption(SqlKeyword current, Db2Keyword iMPLICIT, Db2Keyword xMLPARSE, SqlKeyword option_, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(current, iMPLICIT, xMLPARSE, option_) ? current : null, iMPLICIT, xMLPARSE, option_)
		{
		}
		/// <summary>
		/// The false flag marks this located node as a regular, non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentImplicitXmlparseOption(ref LocationInfo locationInfo, SqlKeyword current, Db2Keyword iMPLICIT, Db2Keyword xMLPARSE, SqlKeyword option_) : base(ref locationInfo, false)
		{
			_ = InitToken; Current = current; IMPLICIT = iMPLICIT; XMLPARSE = xMLPARSE; Option_ = option_;
		}

		/// <summary>
		/// Sets only base state; the four children stay null regardless of isError.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2CurrentImplicitXmlparseOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node carrying raw text, with all children unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentImplicitXmlparseOption(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always flags an error and leaves every child null; NodeFactory calls it to create error
		/// nodes from a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2CurrentImplicitXmlparseOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2CurrentImplicitXmlparseOption(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		#endregion

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.CurrentImplicitXmlparseOption;

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 3 match SlotCount and the field order; index 4 or any negative value
			// throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Current);
				case 1: return slot.Fill(IMPLICIT);
				case 2: return slot.Fill(XMLPARSE);
				case 3: return slot.Fill(Option_);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <inheritdoc/>
		protected override Precedence Precedence => Precedence.Atomic;

		/// <summary>
		/// Remains null until the Factory property first needs it, after which the same instance is
		/// returned.
		/// </summary>
		private static NodeFactory factory = null;

		/// <summary>
		/// A node factory that is aware of the semantics of the node
		/// it creates, as defined by the <see cref="GetSlot"/> method.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2CurrentImplicitXmlparseOption, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Creates a copy of this instance using the factory.
		/// </summary>
		/// <param name="trackerTokenSource">An optional copy tracker source.</param>
		/// <returns>A copy of this instance using the factory.</returns>
		/// <seealso cref="Db2Emit"/>
		[ExcludeFromCodeCoverage]
		public Db2CurrentImplicitXmlparseOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Emits a new node from the four existing child references through Db2Emit, then
			// registers it with TrackCopy and the optional tracker source.
			var res = Db2Emit.Instance.CreateCurrentImplicitXmlparseOption(Current, IMPLICIT, XMLPARSE, Option_);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child is transformed by ctx.Apply before emission, so a change in any of the
			// four appears in the rebuilt node.
			return Db2Emit.Instance.CreateCurrentImplicitXmlparseOption(ctx.Apply(Current), ctx.Apply(IMPLICIT), ctx.Apply(XMLPARSE), ctx.Apply(Option_));
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2CurrentImplicitXmlparseOption, Builder>
		{
			protected override Db2CurrentImplicitXmlparseOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CurrentImplicitXmlparseOption(ref location);
			}

			protected override Db2CurrentImplicitXmlparseOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CurrentImplicitXmlparseOption(text);
			}

			public override Builder CreateBuilder(Db2CurrentImplicitXmlparseOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CurrentImplicitXmlparseOption>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2CurrentImplicitXmlparseOption node, SerializerContext ctx)
			{
				// This order must match CreateObject exactly. Swapping the writes for Current and
				// IMPLICIT, for instance, would make a Db2Keyword read where a SqlKeyword cast is
				// expected.
				ctx.Write(node.Current);
				ctx.Write(node.IMPLICIT);
				ctx.Write(node.XMLPARSE);
				ctx.Write(node.Option_);
			}

			protected override Db2CurrentImplicitXmlparseOption CreateObject(SerializerContext ctx)
			{
				// Left-to-right argument evaluation makes the four Read calls return the children
				// in written order, cast to SqlKeyword, Db2Keyword, Db2Keyword and SqlKeyword. The
				// trailing 0 chooses the non-validating constructor.
				return new Db2CurrentImplicitXmlparseOption((SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), (Db2Keyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Serializer.Key returns this constant as this node type's serializer identifier.
		/// </summary>
		private const long uniqueKey = 639276723740607915L;

		/// <summary>
		/// A builder is a tool that allows changes in a part
		/// of an AST hierarchy, providing operations that can be used by an author to partially copy and update
		/// an AST with a similar structure to another AST of the same type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2CurrentImplicitXmlparseOption>
		{
			public Builder(Db2CurrentImplicitXmlparseOption origin = null)
				: base(origin)
			{
			}

			/// <inheritdoc/>
			public override int TypeId => Db2Constants.CurrentImplicitXmlparseOption;

			/// <inheritdoc/>
			protected override Db2CurrentImplicitXmlparseOption BuildImpl()
			{
				// If the builder was created from an existing node, it returns a copy of that node
				// tracked with CopyTrackerToken.
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					// Without an origin, Db2Emit creates the node from the builder's Comments. An
					// ArgumentNullException from that call is turned into the builder's own
					// exception by GetMissingMemberException.
					return Db2Emit.Instance.CurrentImplicitXmlparseOption(Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}

		/// <summary>
		/// Runs once before the type is first used and copies the shared token that each
		/// constructor reads.
		/// </summary>
		static Db2CurrentImplicitXmlparseOption()
		{
			InitToken = Db2LanguageServices.InitToken;
		}
	}
}
