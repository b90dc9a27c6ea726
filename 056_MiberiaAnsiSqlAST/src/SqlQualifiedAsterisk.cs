namespace Miberia.AnsiSql.AST;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script;
using SnowFlake.Common.Script.Ast;

/// <summary>
/// Node for a table-qualified "all columns" selector. It holds exactly one of two alternative
/// forms, kept in a Choice.
/// </summary>
public class SqlQualifiedAsterisk : SqlExpr, ISqlSelectAllColumns
{
	public readonly Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> QualifiedAsterisk;

	/// <summary>
	/// True only when the first alternative (SqlIdentifierPeriodAsterisk) is the one held.
	/// </summary>
	public bool HasAsterisk => this.QualifiedAsterisk.HasValue1;
	
	/// <summary>
	/// Yields an empty string rather than null when the second alternative is held, because Value1
	/// is then null.
	/// </summary>
	public string ReferencedTable => this.QualifiedAsterisk.Value1?.AsteriskedIdent.AsteristkedIdentifier.Ident.Text ?? string.Empty;

	/// <summary>
	/// This node never excludes columns, so it always returns the shared empty immutable set.
	/// </summary>
	public ISet<string> IgnoredColumns => ImmutableHashSet<string>.Empty;

	protected internal override Precedence Precedence => Precedence.Atomic;

	/// <summary>
	/// Member validation callback.
	/// </summary>
	/// <param name="qualifiedAsterisk">Member value.</param>
	/// <exception cref="ArgumentNullException">Thrown if any of the arguments is not specified.</exception>
	/// <returns>Always true, otherwise exception thrown.</returns>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk)
	{
		// Only the held value of the choice is checked. On failure the node name is reported as
		// the parameter name.
		var errorMember =
			qualifiedAsterisk.Value is null ? SqlQualifiedAsterisk.NodeName :
			null;
		if (errorMember != null)
		{
			throw new System.ArgumentNullException(errorMember, $"SqlQualifiedAsterisk must not contain null members.");
		}

		return true;
	}

	/// <summary>
	/// Creates an instance of SqlQualifiedAsterisk.
	/// </summary>
	/// <param name="qualifiedAsterisk">QualifiedAsterisk member.</param>
	/// <param name="__filler">A field to ensure uniqueness of this constructor. Should be zero.</param>
	[ExcludeFromCodeCoverage]
	internal SqlQualifiedAsterisk(Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk) : this(MemberValidation(qualifiedAsterisk) ? qualifiedAsterisk : default, 0) { }

	[ExcludeFromCodeCoverage]
	internal SqlQualifiedAsterisk(Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(qualifiedAsterisk) ? qualifiedAsterisk : default) { }

	[ExcludeFromCodeCoverage]
	protected SqlQualifiedAsterisk(Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk, int __filler)
		: base(0)
	{
		this.QualifiedAsterisk = qualifiedAsterisk;
	}

	/// <summary>
	/// Keeps the location and is never marked as an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlQualifiedAsterisk(ref LocationInfo locationInfo, Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk)
		: base(ref locationInfo, false)
	{
		this.QualifiedAsterisk = qualifiedAsterisk;
	}

	/// <summary>
	/// Passes the error flag to the base unchanged. No member is assigned, so QualifiedAsterisk
	/// stays default.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlQualifiedAsterisk(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Builds the node from raw token text. The factory uses this for error nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SqlQualifiedAsterisk(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// A node made from a location alone is always flagged as an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SqlQualifiedAsterisk(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected SqlQualifiedAsterisk(PlainAtom node)
		: base(node)
	{
	}

	#region Implementation of Compound interface.

	/// <summary>
	/// Serialization family.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType => SqlConstants.QualifiedAsterisk;

	/// <summary>
	/// Returns a single child.
	/// </summary>
	/// <param name="index">Child node index.</param>
	/// <param name="slot">Argument to be filled on demand.</param>
	/// <returns>Non-zero if argument slot was overwritten.</returns>
	/// <exception cref="ArgumentException">Slot does not exist.</exception>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Only index 0 exists, since SlotCount is 1. Any other index throws.
		if (index == 0)
		{
			// The choice fills the slot itself, whichever alternative it holds.
			return this.QualifiedAsterisk.Fill(ref slot);
		}

		throw new System.ArgumentException("Index out of bounds");
	}

	/// <summary>
	/// Get the total count of non-null children.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	/// <summary>
	/// A convenient factory accessor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<SqlQualifiedAsterisk, Builder> Factory => SqlQualifiedAsterisk.factory ??= new NodeFactory();

	/// <summary>
	/// Creates a new <see cref="SqlQualifiedAsterisk"/> from the current instance by overriding specific children.
	/// </summary>
	/// <returns>The copied compound.</returns>
	[ExcludeFromCodeCoverage]
	public SqlQualifiedAsterisk Copy(
		Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk = default,
		ICopyTrackerTokenSource trackerTokenSource = default)
	{
		// A default Choice has Kind Unknown, which here means "keep the current value". A copy
		// therefore cannot set the choice back to an unset state.
		var result = SqlEmit.Instance.CreateQualifiedAsterisk(
			qualifiedAsterisk.Kind == ChoiceKind.None ? this.QualifiedAsterisk : qualifiedAsterisk
		);
		// Records the copy relation so later passes can trace the new node back to this one.
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	/// <summary>
	/// This member is used internally by all compound factories as a delegate to be called after the instance is already copied.
	/// </summary>
	/// <param name="ctx">Replacer context.</param>
	/// <returns>The replaced compound.</returns>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateQualifiedAsterisk(
		ctx.Apply(this.QualifiedAsterisk)
	);

	#endregion Implementation of Compound interface.

	#region Node tools.

	#region Class Factory

	/// <summary>
	/// Implements a factory for <see cref="SqlQualifiedAsterisk"/> instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlQualifiedAsterisk, Builder>
	{

		/// <summary>
		/// Creates an error node from location data.
		/// </summary>
		/// <param name="location">Location info.</param>
		/// <returns>The newly created node.</returns>
		protected override SqlQualifiedAsterisk CreateErrorNode(ref LocationInfo location) => new SqlQualifiedAsterisk(ref location);

		/// <summary>
		/// Creates an error node from token sequence.
		/// </summary>
		/// <param name="text">Node text.</param>
		/// <returns>The newly created node.</returns>
		protected override SqlQualifiedAsterisk CreateErrorNode(Sequence<PlainAtom> text) => new SqlQualifiedAsterisk(text);

		/// <summary>
		/// Returns a new instance of a Builder for the given node.
		/// </summary>
		/// <param name="node">Node to build from.</param>
		/// <returns>A builder for <see cref="SqlQualifiedAsterisk"/>.</returns>
		public override Builder CreateBuilder(SqlQualifiedAsterisk node) => new Builder(node);
	}

	#endregion Class Factory

	#region Serializer Factory

	/// <summary>
	/// Implements a polymorphic serializer for <see cref="SqlQualifiedAsterisk"/> class instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SqlQualifiedAsterisk>
	{
		/// <summary>
		/// Returns a value that identifies the current compound during the serialization process.
		/// </summary>
		public override long Key => SqlQualifiedAsterisk.uniqueKey;

		/// <summary>
		/// Writes the node's child to the context.
		/// </summary>
		/// <param name="node">Current context node.</param>
		/// <param name="ctx">Serialization context.</param>
		protected override void WriteChildren(SqlQualifiedAsterisk node, SerializerContext ctx)
		{
			// The single write must stay in step with the single Choice Read in CreateObject.
			node.QualifiedAsterisk.Serialize(ctx);
		}

		/// <summary>
		/// Reads a node in order to build a new instance of the object.
		/// </summary>
		/// <param name="ctx">Serialization context.</param>
		/// <returns>A new instance of <see cref="SqlQualifiedAsterisk"/> created from the serialized data.</returns>
		protected override SqlQualifiedAsterisk CreateObject(SerializerContext ctx)
			=> new SqlQualifiedAsterisk(
				Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference>.Read(ctx),
				0
			);
	}

	#endregion Serializer Factory

	#region Builder

	/// <summary>
	/// Implements a fluent builder of <see cref="SqlQualifiedAsterisk"/> compounds.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlQualifiedAsterisk>
	{
		/// <summary>
		/// Plain value and lazy sub-builder are kept side by side. If the sub-builder exists, it
		/// wins at build time.
		/// </summary>
		private Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk;
		private ChoiceBuilder<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsteriskBuilder;

		/// <summary>
		/// Constructor for the SqlQualifiedAsterisk node builder. Allows the creation of an empty builder or based on an existing one.
		/// </summary>
		/// <param name="origin">Existing node to use for initialization.</param>
		public Builder(SqlQualifiedAsterisk origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				this.qualifiedAsterisk = origin.QualifiedAsterisk;
			}
		}

		/// <summary>
		/// Returns the value from the type list, corresponding to the builder's node.
		/// </summary>
		public override int TypeId => SqlConstants.QualifiedAsterisk;

		/// <summary>
		/// Created on first access from the current value. Setting QualifiedAsterisk discards it.
		/// </summary>
		public ChoiceBuilder<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> QualifiedAsteriskBuilder =>
			this.qualifiedAsteriskBuilder ??= this.CreateChoiceBuilder<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference>(this.qualifiedAsterisk);
		/// <summary>
		/// Gets or sets the SqlQualifiedAsteriskqualifiedAsterisk member.
		/// </summary>
		public Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> QualifiedAsterisk
		{
			get => this.qualifiedAsterisk;
			set
			{
				// A null value is rejected only for builders with no origin. A builder seeded from
				// a node accepts it.
				if (this.Origin == null && value.Value == null)
				{
					throw new System.ArgumentNullException(nameof(value), "QualifiedAsterisk value can't be null.");
				}
				this.qualifiedAsterisk = value;
				this.SetModified();
				// Dropping the sub-builder keeps BuildImpl from overwriting the value just set.
				this.qualifiedAsteriskBuilder = null;
			}
		}

		/// <inheritdoc />
		protected override SqlQualifiedAsterisk BuildImpl()
		{
			// With an origin the node is copied, so location and copy tracking carry over.
			if (this.Origin != null)
			{
				// The assignment inside the argument stores the built choice, so later reads of
				// the builder see it.
				return this.Origin.Copy(
					this.qualifiedAsteriskBuilder != null ? this.qualifiedAsterisk = this.qualifiedAsteriskBuilder.Build() : this.qualifiedAsterisk,
					this.CopyTrackerToken
				);
			}
			// Missing members in a fresh build surface as ArgumentNullException from the emitter.
			try
			{
				return SqlEmit.Instance.QualifiedAsterisk(
					this.qualifiedAsteriskBuilder != null ? this.qualifiedAsterisk = this.qualifiedAsteriskBuilder.Build() : this.qualifiedAsterisk
				);
			}
			catch (System.ArgumentNullException e)
			{
				// Rethrown with the builder's own missing-member context.
				throw this.GetMissingMemberException(e);
			}
		}
	}

	#endregion Builder

	/// <summary>
	/// Required by the compound factory mechanism.
	/// </summary>
	private static SqlQualifiedAsterisk.NodeFactory factory;

	/// <summary>
	/// serialization id.
	/// </summary>
	private const long uniqueKey = 639276723486358838;
	/// <summary>
	/// Node name.
	/// </summary>
	public const string NodeName = "QualifiedAsterisk";
	#endregion Node tools.
}
