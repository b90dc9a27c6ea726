/*
 * Defines a node that holds one clause, chosen between a comment-write clause and a force clause,
 * stored as a two-way Choice and exposed as a single slot. Construction checks that the chosen
 * clause is not null, while Copy, Replace and the Builder create nodes through OraEmit.Instance.
 * The nested Serializer writes the Choice and reads it back through the filler constructor, which
 * skips that check, and a private NodeFactory creates error nodes and builders. The Builder keeps
 * either a plain Choice or a lazily made ChoiceBuilder and builds from whichever was set last.
 */
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
namespace Miberia.Ora.Sql.Ast{
#pragma warning disable 661, 660, 1591
public class OraCommitBody : OraCompound
{

		/// <summary>
		/// Cached factory, created on the first read of Factory.
		/// </summary>
		private static OraCommitBody.NodeFactory factory;
		/// <summary>
		/// The single child: a Choice holding one of the two clause alternatives.
		/// </summary>
		public readonly Zenletia.Common.AST.Choice<OraCommitCommentWriteClause, OraCommitForceClause> Clause;
		public const string NodeName = "CommitBody";
		/// <summary>
		/// Value returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723779982140L;


		/// <summary>
		/// Checks the value inside the Choice rather than the struct itself. It throws
		/// ArgumentNullException naming Clause when that value is null and otherwise returns true,
		/// so it can sit in a constructor initializer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Zenletia.Common.AST.Choice<OraCommitCommentWriteClause, OraCommitForceClause> clause)
		{
			var argument = clause.Value == null ? "Clause" : null	;
			if(argument != null)
				throw new System.ArgumentNullException(argument, "OraCommitBody must not contain null members.");
			return true;
		}


	///<param name="clause" type="Zenletia.Common.AST.Choice&lt;OraCommitCommentWriteClause, OraCommitForceClause&gt;"></param>
	///<param name="__filler" type="int">a filler to differentiate the overloads</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommitBody(Zenletia.Common.AST.Choice<OraCommitCommentWriteClause, OraCommitForceClause> clause) : this(MemberValidation(clause) ? clause : default, 0) { }

		/// <summary>
		/// Validating constructor that also records the source location; the checked clause is
		/// forwarded to the location-taking protected constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommitBody(Zenletia.Common.AST.Choice<OraCommitCommentWriteClause, OraCommitForceClause> clause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(clause) ? clause : default) { }

		/// <summary>
		/// Unvalidated constructor, reached from the validating one and from the serializer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommitBody(Zenletia.Common.AST.Choice<OraCommitCommentWriteClause, OraCommitForceClause> clause, int __filler)
			: base(0)
		{
			Clause = clause;
		}

	///<param name="locationInfo" type="Zenletia.Common.AST.LocationInfo"></param>
	///<param name="clause" type="Zenletia.Common.AST.Choice&lt;OraCommitCommentWriteClause, OraCommitForceClause&gt;"></param>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommitBody(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Choice<OraCommitCommentWriteClause, OraCommitForceClause> clause) : base(ref locationInfo, false)
		{
			// The base receives false for isError, so this is a normal node that carries a
			// location.
			Clause = clause;
		}
	///<param name="locationInfo" type="Zenletia.Common.AST.LocationInfo"></param>
	///<param name="isError"  type="bool"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommitBody(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

	///<param name="text"  type="Zenletia.Common.AST.Sequence&lt;Zenletia.Common.AST.PlainAtom&gt;"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommitBody(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}
	///<param name="locationInfo" type="Zenletia.Common.AST.LocationInfo"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommitBody(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
	///<param name="node"  type="Zenletia.Common.AST.PlainAtom"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommitBody(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.CommitBody; } }

	///<param name="index"  type="int"></param>
	///<param name="slot"  type="Zenletia.Common.AST.Slot"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// Only index 0, the Clause, exists; any other index throws, matching a SlotCount of 1.
			switch (index) {
				case 0: return Clause.Fill(ref slot);

				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraCommitBody, OraCommitBody.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraCommitBody Copy(Zenletia.Common.AST.Choice<OraCommitCommentWriteClause, OraCommitForceClause> clause = default(Zenletia.Common.AST.Choice<OraCommitCommentWriteClause, OraCommitForceClause>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A clause argument whose Kind is 0 keeps the current Clause; any other Kind replaces
			// it. The copy is then registered through the optional tracker source.
			var copy = OraEmit.Instance.CreateCommitBody(clause.Kind == 0 ? Clause : clause);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

	///<param name="ctx"  type="Zenletia.Common.Tools.ReplacerContext"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Applies ctx to whichever alternative the Choice holds and rebuilds the node through
			// the emitter.
			return OraEmit.Instance.CreateCommitBody(ctx.Apply<OraCommitCommentWriteClause, OraCommitForceClause>(Clause));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraCommitBody, OraCommitBody.Builder>
		{

	///<param name="location"  type="Zenletia.Common.AST.LocationInfo"></param>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override OraCommitBody CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraCommitBody(ref location);
			}

	///<param name="text"  type="Zenletia.Common.AST.Sequence&lt;Zenletia.Common.AST.PlainAtom&gt;"></param>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override OraCommitBody CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new OraCommitBody(text);
			}

			///<param name="node"  type="OraCommitBody"></param>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override OraCommitBody.Builder CreateBuilder(OraCommitBody node) {
				return new OraCommitBody.Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so composition can discover it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraCommitBody>
		{

			public override long Key { get { return uniqueKey; } }

	///<param name="node"  type="OraCommitBody"></param>
	///<param name="ctx"  type="Zenletia.Common.Serialization.SerializerContext"></param>
			protected override void WriteChildren(OraCommitBody node, Zenletia.Common.Serialization.SerializerContext ctx) {
				// The Choice serializes itself; CreateObject must read it back with Choice.Read in
				// the same form.
				node.Clause.Serialize(ctx);
			}

	///<param name="ctx"  type="Zenletia.Common.Serialization.SerializerContext"></param>
			protected override OraCommitBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				// Uses the filler constructor, so MemberValidation is not called for data read
				// back.
				return new OraCommitBody(Zenletia.Common.AST.Choice<OraCommitCommentWriteClause, OraCommitForceClause>.Read(ctx), 0);
			}
		}

	/// <summary>
	/// A builder of OraCommitBody instances
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<OraCommitBody>
	{
				Zenletia.Common.AST.Choice<OraCommitCommentWriteClause, OraCommitForceClause> clause;
				/// <summary>
				/// Created on demand by ClauseBuilder; when present, its result wins over clause at
				/// build time.
				/// </summary>
				Zenletia.Common.AST.ChoiceBuilder<OraCommitCommentWriteClause, OraCommitForceClause> clauseBuilder;


		/// <summary>
		/// Copies the origin's Clause as it is; the choice builder is not created until
		/// ClauseBuilder is read.
		/// </summary>
		public Builder(OraCommitBody origin = null) : base(origin)
		{
			if(origin != null) {
				clause = origin.Clause;
			}
		}

		public override int TypeId { get { return Ast.OraConstants.CommitBody; } }
		public Zenletia.Common.AST.ChoiceBuilder<OraCommitCommentWriteClause, OraCommitForceClause> ClauseBuilder {
			get {
				// The first read wraps the current clause in a ChoiceBuilder and caches it, so
				// later edits go through that builder until Clause is set again.
				return clauseBuilder ?? (clauseBuilder = CreateChoiceBuilder(clause));
			}
		}

		public Zenletia.Common.AST.Choice<OraCommitCommentWriteClause, OraCommitForceClause> Clause {
			get {
				return clause;
			}
			set {
				// A null alternative is rejected only for builders without an Origin; with an
				// Origin, a null value is accepted here.
				if(Origin == null && value.Value == null) throw new System.ArgumentNullException("value", "Clause value can't be null.");
				clause = value;
				SetModified();
				// Dropping the cached choice builder makes BuildImpl use the value just set. For
				// example, reading ClauseBuilder, editing it, and then setting Clause leaves only
				// the set value in effect.
				clauseBuilder = null;
			}
		}

		/// <summary>
		/// If a choice builder exists, its result is stored back into clause before use, so clause
		/// matches the node just produced. With an Origin the node is copied, keeping copy
		/// tracking; otherwise the emitter creates it, and an ArgumentNullException is rethrown as
		/// a missing-member exception.
		/// </summary>
		protected override OraCommitBody BuildImpl()
		{
			if(Origin != null) {
				return Origin.Copy(clause = clauseBuilder is null ? clause : clauseBuilder.Build(), CopyTrackerToken);
			} else {
				try {
                OraEmit emitter = OraEmit.Instance;
				    return emitter.CommitBody(clause = clauseBuilder is null ? clause : clauseBuilder.Build());
				} catch(System.ArgumentNullException x) {
					throw GetMissingMemberException(x);
				}
			}
		}
	}

}
#pragma warning restore 661, 660, 1591
}
