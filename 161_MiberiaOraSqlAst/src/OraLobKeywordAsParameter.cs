/*
 * Defines a syntax-tree node whose single child is an OraKeyword, and places it among LOB
 * parameter items by deriving from OraLobParametersItem. The nested Builder handles public
 * creation: it either copies an existing node or asks OraEmit for a new one. The node itself
 * exposes its child through slot 0 for tree walks. The internal constructors reject a null child
 * through MemberValidation, but the filler constructor used by the Serializer assigns whatever it
 * reads. The error-node constructors, reached through NodeFactory, leave the child null.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using System;
	using System.ComponentModel.Composition;

	public class OraLobKeywordAsParameter : OraLobParametersItem
	{
		/// <summary>
		/// The name used in the <see cref="Copy"/> operations to enable serialization.
		/// </summary>
		public const string NodeName = "LobKeywordAsParameter";

		/// <summary>
		/// Created on the first read of Factory and reused for every later call.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// The only child edge: GetSlot returns it for index 0, and Serializer writes it.
		/// </summary>
		public readonly OraKeyword Lob;
		/// <summary>
		/// Returned by Serializer.Key so the serialization layer can match stored data to this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723778595491L;

		/// <summary>
		/// MemberValidation runs as the argument of the chained call, so a null keyword throws
		/// before the base constructor runs; when validation returns, the conditional always yields
		/// lob.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLobKeywordAsParameter (OraKeyword lob) : this(MemberValidation(lob) ? lob : null, 0) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation (OraKeyword lob)
		{
			// The member name becomes the exception's parameter name, which Builder.BuildImpl
			// hands to GetMissingMemberException.
			var ___memberName = lob == null ? "Lob" : null;
			if (___memberName != null) throw new ArgumentNullException(___memberName, "OraLobKeywordAsParameter must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only gives this constructor a distinct signature; Serializer.CreateObject
		/// calls it, so deserialized nodes skip the null check.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobKeywordAsParameter (OraKeyword lob, int __filler) : base(0)
		{
			Lob = lob;
		}


		/// <param name="lob">Non-null <see cref="OraKeyword" /> value for the Lob child.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="lob" /> is <c>null</c>.</exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLobKeywordAsParameter (OraKeyword lob, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lob) ? lob : null)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobKeywordAsParameter (ref LocationInfo locationInfo, OraKeyword lob) : base(ref locationInfo, false)
		{
			Lob = lob;
		}

		/// <summary>
		/// Lob is never assigned here, so nodes made through this constructor and the other error
		/// constructors below hold a null child.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobKeywordAsParameter (
			ref LocationInfo locationInfo,
			bool isError) : base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLobKeywordAsParameter (Sequence<PlainAtom> text) : base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLobKeywordAsParameter (ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLobKeywordAsParameter (PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.LobKeywordAsParameter; }
		}

		/// <summary>
		/// Only index 0 is valid, matching SlotCount of 1; any other index, negative ones included,
		/// throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Lob);
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>Number of children edges in the AST.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
		/// <summary>
		/// An object that allows the creation of <see cref="OraLobKeywordAsParameter"/>
		/// compound nodes using object-initializer syntax.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraLobKeywordAsParameter,Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Create a copy of the node OraLobKeywordAsParameter, <see cref="Factory"/>.
		/// </summary>
		/// <param name="trackerTokenSource">Optional copy tracker token that tracks this and other subsequent copies.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraLobKeywordAsParameter Copy (Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null)
		{
			// The current Lob is handed to OraEmit, and then TrackCopy links the new node to the
			// token source, which defaults to null.
			var ___new = OraEmit.Instance.CreateLobKeywordAsParameter(Lob);
			TrackCopy(___new, trackerTokenSource);
			return ___new;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace (Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// The context is applied to the child first, so the rebuilt node carries whatever
			// replacement it returns.
			return OraEmit.Instance.CreateLobKeywordAsParameter(ctx.Apply(Lob));
		}


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLobKeywordAsParameter,Builder>
		{
			protected override OraLobKeywordAsParameter CreateErrorNode (ref LocationInfo location)
			{
				return new OraLobKeywordAsParameter(ref location);
			}

			protected override OraLobKeywordAsParameter CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new OraLobKeywordAsParameter(text);
			}

			public override Builder CreateBuilder (OraLobKeywordAsParameter node)
			{
				return new Builder(node);
			}
		}



		/// <summary>
		/// The Export attribute lets MEF composition discover this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLobKeywordAsParameter>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraLobKeywordAsParameter node, SerializerContext ctx)
			{
				ctx.Write(node.Lob);
			}

			protected override OraLobKeywordAsParameter CreateObject(SerializerContext ctx)
			{
				// Reads the keyword from the same position WriteChildren wrote it; changing one
				// side without the other breaks the round trip.
				return new OraLobKeywordAsParameter(
					(OraKeyword)ctx.Read(),
                     0);
			}
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraLobKeywordAsParameter>
        {
            public Builder(OraLobKeywordAsParameter origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.LobKeywordAsParameter; } }

            protected override OraLobKeywordAsParameter BuildImpl()
            {
                // With an origin, building is a plain copy and no other builder state is
                // consulted.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Only Comments is passed, since the builder holds no member for the keyword;
                    // an ArgumentNullException from OraEmit is turned into a missing-member error
                    // below.
                    return OraEmit.Instance.LobKeywordAsParameter( Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
	}
}
