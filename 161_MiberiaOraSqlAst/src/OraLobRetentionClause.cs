/*
 * Defines a syntax-tree node for a LOB retention clause: a required retention keyword plus an
 * optional retention option. The internal constructors reject a null keyword, while the option may
 * be empty; slot 0 holds the keyword and slot 1 the option. The nested Builder can change only the
 * option, either as a value or through a child builder. On build, it either copies its origin with
 * that option or asks OraEmit for a new node. Serializer writes the keyword and then the option,
 * and reads them back in that order through the unchecked filler constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using System;
	using System.ComponentModel.Composition;

	public class OraLobRetentionClause : OraLobParametersItem
	{
		/// <summary>
		/// The name used in the <see cref="Copy"/> operations to enable serialization.
		/// </summary>
		public const string NodeName = "LobRetentionClause";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		public readonly OraKeyword Retention;
		/// <summary>
		/// May be empty; GetSlot and Serializer leave the empty case to the Option itself.
		/// </summary>
		public readonly Option<OraLobRetentionOption> RetentionOpt;
		private const long uniqueKey = 639276723778597915L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLobRetentionClause (OraKeyword retention, Option<OraLobRetentionOption> retentionOpt) : this(MemberValidation(retention) ? retention : null, retentionOpt, 0) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation (OraKeyword retention)
		{
			var ___memberName = retention == null ? "Retention" : null;
			if (___memberName != null) throw new ArgumentNullException(___memberName, "OraLobRetentionClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// The filler int marks the unchecked path that Serializer.CreateObject uses.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobRetentionClause (OraKeyword retention, Option<OraLobRetentionOption> retentionOpt, int __filler) : base(0)
		{
			Retention = retention;
			RetentionOpt = retentionOpt;
		}


		/// <param name="retention">Non-null <see cref="OraKeyword" /> value for the Retention child.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="retention" /> is <c>null</c>.</exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLobRetentionClause (OraKeyword retention, Option<OraLobRetentionOption> retentionOpt, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(retention) ? retention : null, retentionOpt)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobRetentionClause (ref LocationInfo locationInfo, OraKeyword retention, Option<OraLobRetentionOption> retentionOpt) : base(ref locationInfo, false)
		{
			Retention = retention;
			RetentionOpt = retentionOpt;
		}

		/// <summary>
		/// Neither member is assigned here or in the later error constructors, so Retention stays
		/// null and RetentionOpt keeps its default value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobRetentionClause (
			ref LocationInfo locationInfo,
			bool isError) : base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLobRetentionClause (Sequence<PlainAtom> text) : base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLobRetentionClause (ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobRetentionClause (PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.LobRetentionClause; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Retention);
			// Index 1 delegates to the Option, which fills the slot itself; anything other than 0
			// or 1 throws, matching SlotCount of 2.
			if (index == 1) return RetentionOpt.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>Number of children edges in the AST.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
		/// <summary>
		/// An object that allows the creation of <see cref="OraLobRetentionClause"/>
		/// compound nodes using object-initializer syntax.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraLobRetentionClause,Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Create a copy of the node OraLobRetentionClause, <see cref="Factory"/>.
		/// </summary>
		/// <param name="trackerTokenSource">Optional copy tracker token that tracks this and other subsequent copies.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraLobRetentionClause Copy (System.Nullable<Option<OraLobRetentionOption>> retentionOpt=default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null)
		{
			// The nullable wrapper separates keeping from replacing: the default null keeps
			// RetentionOpt, while any supplied Option, even an empty one, replaces it. Retention
			// is always taken from this node.
			var ___new = OraEmit.Instance.CreateLobRetentionClause(Retention, retentionOpt.HasValue ? retentionOpt.Value : RetentionOpt);
			TrackCopy(___new, trackerTokenSource);
			return ___new;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace (Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Both children go through the context, so either may be replaced before OraEmit
			// rebuilds the node.
			return OraEmit.Instance.CreateLobRetentionClause(ctx.Apply(Retention), ctx.Apply(RetentionOpt));
		}


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLobRetentionClause,Builder>
		{
			protected override OraLobRetentionClause CreateErrorNode (ref LocationInfo location)
			{
				return new OraLobRetentionClause(ref location);
			}

			protected override OraLobRetentionClause CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new OraLobRetentionClause(text);
			}

			public override Builder CreateBuilder (OraLobRetentionClause node)
			{
				return new Builder(node);
			}
		}



		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLobRetentionClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraLobRetentionClause node, SerializerContext ctx)
			{
				ctx.Write(node.Retention);
				node.RetentionOpt.Serialize(ctx);
			}

			protected override OraLobRetentionClause CreateObject(SerializerContext ctx)
			{
				// Reads in WriteChildren order, keyword first and then option; changing the order
				// on one side only breaks the round trip.
				return new OraLobRetentionClause(
					(OraKeyword)ctx.Read(),
					Option<OraLobRetentionOption>.Read(ctx),
                     0);
			}
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraLobRetentionClause>
        {
            /// <summary>
            /// Holds either a plain option value or a child builder; BuildImpl prefers the builder
            /// when one is set.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<OraLobRetentionOption> retentionOpt;
            

            public Builder(OraLobRetentionClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // An empty origin option leaves the member untouched rather than storing an
                    // empty value.
                    if (origin.RetentionOpt.HasValue) retentionOpt.Value = origin.RetentionOpt.Value;
                }
            }

            public override int TypeId { get { return OraConstants.LobRetentionClause; } }

            public OraLobRetentionOption RetentionOpt
            {
				get { return retentionOpt.Value; }
				// Goes through the member's SetValue together with this builder, unlike the direct
				// assignment in the constructor.
				set { retentionOpt.SetValue(value, this); }
            }

            public TBuilder GetRetentionOptBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.Ora.Sql.Ast.OraLobRetentionOption
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The member is passed by reference so that GetBuilder can read and update the
                // stored member, using the supplied factory for the concrete option type.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref retentionOpt);
            }

            public OraLobRetentionOption.Builder GetRetentionOptBuilder()
            {
                // Convenience overload that uses the Factory and Builder types of
                // OraLobRetentionOption itself.
                return GetRetentionOptBuilder<OraLobRetentionOption, OraLobRetentionOption.Builder>(OraLobRetentionOption.Factory);
            }

            public void SetRetentionOptBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.Ora.Sql.Ast.OraLobRetentionOption
            {
            	retentionOpt.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.Ora.Sql.Ast.OraLobRetentionOption
            > GetRetentionOptSlot()
            {
                // The ref-returning lambda lets the proxy reach the member field of whichever
                // builder it is given, rather than a copy of it.
                return CreateMemberProxy<Builder, Miberia.Ora.Sql.Ast.OraLobRetentionOption>(this, builder => ref builder.retentionOpt);
            }

            protected override OraLobRetentionClause BuildImpl()
            {
                if (Origin != null)
                {
                    // A built child builder wins over the plain value. The result is wrapped by
                    // Option.New and reaches Copy as a non-null nullable, so it always replaces
                    // the origin's option; for example, an untouched builder passes back the
                    // option copied from the origin in the constructor.
                    return Origin.Copy(Option.New(retentionOpt.Builder?.Build() ?? retentionOpt.Value), CopyTrackerToken);
                }

                try
                {
                    // Only the option and Comments are passed, since the builder has no keyword
                    // member; any ArgumentNullException from OraEmit is rethrown through
                    // GetMissingMemberException.
                    return OraEmit.Instance.LobRetentionClause( retentionOpt.Builder?.Build() ?? retentionOpt.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
	}
}
