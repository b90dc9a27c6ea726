namespace Miberia.SnowFlake.Sql.Ast
{
	#region Using Directives

	using System.Collections.Immutable;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Miberia.AnsiSql.AST;

	#endregion Using Directives

	/// <content>
	/// Contains the <see cref="Factory" /> and the <see cref="Copy" /> method.
	/// </content>
	public partial class SfDcmDefine
	{
		#region Public Static Properties

		/// <summary>
		/// Gets the factory for this <see cref="ITreeNode" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SfDcmDefine, Builder> Factory
		{
			// Created lazily on first access; the check and assignment are not synchronized, so
			// two threads racing here may each build a NodeFactory, and the last one written wins.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion Public Static Properties

		#region Public Methods

		/// <summary>
		/// Returns a copy of this <see cref="SfDcmDefine" /> with zero or more of its
		/// children replaced. The replaced children are nodes that have been updated by
		/// any previous rewrite rule or accumulated by a previous transformation's global
		/// table.
		/// </summary>
		/// <param name="trackerTokenSource">Specifies the node whose parent should be
		/// tracked by the copy. This parameter defaults to the original node.</param>
		[ExcludeFromCodeCoverage]
		public SfDcmDefine Copy(
			SqlIdent define = default(SqlIdent),
			Sequence<SqlIdent> kind = default(Sequence < SqlIdent>),
			SqlName name = default(SqlName),
			Option<SfDcmSignature>? signature = default(Option < SfDcmSignature >?),
			Sequence<SfDcmClause> clauses = default(Sequence < SfDcmClause>),
			ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// Each argument left at its default falls back to this node's current member, so
			// passing nothing gives a node with the same children. Signature is nullable so that
			// "not given" can be told apart from an explicitly empty Option.
			var copy = SfEmit.Instance.CreateDcmDefine(
				define: define is null ? Define : define,
				kind: kind ?? Kind,
				name: name ?? Name,
				signature: signature ?? Signature,
				clauses: clauses ?? Clauses);

			// Records the copy against the tracker token source, or against this node when none is
			// given, so later transformations can relate the copy to its origin.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		#endregion Public Methods
	}
}
