/*
 * Represents a PostgreSQL revoke option as an immutable syntax node with two children: the
 * cascade/restrict keyword held by the base class and an extra Identity keyword. The internal
 * constructors check that both members are non-null, then chain to protected constructors that
 * store them. GetSlot and SlotCount expose the two children in a fixed order, and the nested
 * Serializer writes and reads them in that same order. The nested Builder edits only the
 * cascade/restrict kind. It produces its result either through Copy on an existing node or through
 * PgEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgRevokeOperationOption : SqlRevokeOperationOption, IPgAst
	{
		/// <summary>
		/// Second child of the node: GetSlot returns it at slot 1, and the serializer writes it
		/// after RevokeOperation. Copy passes it through unchanged, and the Builder has no property
		/// for it.
		/// </summary>
		public readonly SqlKeyword Identity;

	    /// <summary>
	    /// Entry point for callers in this assembly. It validates first, because MemberValidation
	    /// runs inside the initializer before the storing constructor is chained.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal PgRevokeOperationOption(SqlCascadeRestrictKeyword revokeOperation, SqlKeyword identity)
	        : this(MemberValidation(revokeOperation, identity) ? revokeOperation : null, identity, 0)
	    {
	    }

	    /// <summary>
	    /// Returns true or throws, so it can sit inside a constructor initializer. When both
	    /// arguments are null, "RevokeOperation" is reported, because it is tested first.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlCascadeRestrictKeyword revokeOperation, SqlKeyword identity)
        {
            string name = (revokeOperation is null) ? "RevokeOperation" : ((identity is null) ? "Identity" : null);
            if (name != null)
                throw new ArgumentNullException(name, "PgRevokeOperationOption must not contain null members.");
            return true;
        }

	    /// <summary>
	    /// The unused int only gives this non-validating overload a signature distinct from the
	    /// internal one. The serializer also calls it directly.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected PgRevokeOperationOption(SqlCascadeRestrictKeyword revokeOperation, SqlKeyword identity, int __filler)
	        : base(revokeOperation, 0)
	    {
	        // Reads the static token that the static constructor copies from PgLanguageServices.
	        _ = InitToken;

            Identity = identity;
	    }

	    /// <summary>
	    /// Same as the first internal constructor, but it also records source location information
	    /// for the node.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal PgRevokeOperationOption(SqlCascadeRestrictKeyword revokeOperation, SqlKeyword identity, ref LocationInfo locationInfo)
	        : this(ref locationInfo, MemberValidation(revokeOperation, identity) ? revokeOperation : null, identity)
	    {
	    }

	    [ExcludeFromCodeCoverage]
	    protected PgRevokeOperationOption(ref LocationInfo locationInfo, SqlCascadeRestrictKeyword revokeOperation, SqlKeyword identity)
	        : base(ref locationInfo, revokeOperation)
	    {
	        _ = InitToken;

            Identity = identity;
	    }

	    /// <summary>
	    /// Builds a node that carries only a location and an error flag, with no children stored.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected PgRevokeOperationOption(ref LocationInfo locationInfo, bool isError)
	        : base(ref locationInfo, isError)
	    {
	        _ = InitToken;
	    }

	    /// <summary>
	    /// Error node built from raw text atoms; NodeFactory uses it when the input text cannot
	    /// form this node.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
        protected internal PgRevokeOperationOption(Sequence<PlainAtom> text)
		    : base(text)
		{
            _ = InitToken;

        }

	    /// <summary>
	    /// Location-only error node with isError fixed to true; NodeFactory uses it.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected internal PgRevokeOperationOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;

        }

	    [ExcludeFromCodeCoverage]
	    protected PgRevokeOperationOption(PlainAtom node)
	        : base(node)
	    {
	        _ = InitToken;
	    }

	    [ExcludeFromCodeCoverage]
		protected override int AstType
		{
            get { return PgConstants.RevokeOperationOption; }
		}

	    /// <summary>
	    /// The slot order (0 = RevokeOperation, 1 = Identity) must agree with SlotCount and with
	    /// the order the Serializer writes. Any other index throws.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(RevokeOperation);
				case 1: return slot.Fill(Identity);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

	    [ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

	    /// <summary>
	    /// Creates the NodeFactory on first access and reuses it afterwards.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		public static Factory<PgRevokeOperationOption, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

	    /// <summary>
	    /// A null revokeOperation keeps the current keyword node. Otherwise a fresh keyword is
	    /// created from the enum value, so Copy(CascadeRestrictKeyword.X) replaces only the first
	    /// child. Identity is always reused, and the copy is registered through TrackCopy.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		public PgRevokeOperationOption Copy(CascadeRestrictKeyword? revokeOperation = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            PgRevokeOperationOption copy = PgEmit.Instance.CreateRevokeOperationOption((!revokeOperation.HasValue) ? RevokeOperation : SqlEmit.Instance.CascadeRestrictKeyword(revokeOperation.Value), Identity);
            TrackCopy(copy, trackerTokenSource);
            return copy;
		}

	    /// <summary>
	    /// Rebuilds the node from the replacer's result for each child, in slot order.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
            return PgEmit.Instance.CreateRevokeOperationOption(ctx.Apply(RevokeOperation), ctx.Apply(Identity));
		}

	    [ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
            get { return PgLanguageServices.Instance; }
		}

	    [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgRevokeOperationOption, Builder>
		{
			protected override PgRevokeOperationOption CreateErrorNode(ref LocationInfo location)
			{
				return new PgRevokeOperationOption(ref location);
			}

			protected override PgRevokeOperationOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgRevokeOperationOption(text);
			}

			public override Builder CreateBuilder(PgRevokeOperationOption node)
			{
				return new Builder(node);
			}
		}

	    /// <summary>
	    /// Exported so the serialization framework can discover it. Key identifies this node type
	    /// in a stream.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgRevokeOperationOption>
		{
			public override long Key
			{
                get { return PgRevokeOperationOption.uniqueKey; }
			}

			protected override void WriteChildren(PgRevokeOperationOption node, SerializerContext ctx)
			{
				ctx.Write(node.RevokeOperation);
				ctx.Write(node.Identity);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them, and uses the
			/// non-validating constructor.
			/// </summary>
			protected override PgRevokeOperationOption CreateObject(SerializerContext ctx)
			{
				return new PgRevokeOperationOption((SqlCascadeRestrictKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0);
			}
		}

	    [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgRevokeOperationOption>
		{
			/// <summary>
			/// Holds only the enum kind, not the keyword node; the constructor casts it from the
			/// origin's RevokeOperation.Kind.
			/// </summary>
			CascadeRestrictKeyword revokeOperation;

	        #region Constructors for NodeBuilder

            public Builder(PgRevokeOperationOption origin = null)
		        : base(origin)
		    {
		        if (origin != null)
		        {
		            revokeOperation = (Miberia.AnsiSql.AST.CascadeRestrictKeyword)origin.RevokeOperation.Kind;
		        }
		    }

            #endregion

			public override int TypeId
			{
                get { return PgConstants.RevokeOperationOption; }
			}

			public CascadeRestrictKeyword RevokeOperation
			{
				get { return revokeOperation; }
				set
				{
                    var _ = Origin; // Materializes the node if needed.
					revokeOperation = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the non-nullable kind is lifted to a nullable that always has a
			/// value, so Copy always creates a new keyword. Without an origin, PgEmit builds from
			/// the kind and the comments, and a null-argument failure is rethrown as a
			/// missing-member error.
			/// </summary>
			protected override PgRevokeOperationOption BuildImpl()
			{
				if (Origin != null)
				{
                    return Origin.Copy(revokeOperation, CopyTrackerToken);
				}
                try
                {
                    return PgEmit.Instance.RevokeOperationOption(revokeOperation, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
			}
		}

		public const string NodeName = "RevokeOperationOption";

	    private static readonly Nil InitToken;

	    private static NodeFactory factory;

	    /// <summary>
	    /// Reading PgLanguageServices.InitToken here makes that type initialize before any node of
	    /// this type is created.
	    /// </summary>
	    static PgRevokeOperationOption()
	    {
	        InitToken = PgLanguageServices.InitToken;
	    }

	    /// <summary>
	    /// Returned by Serializer.Key, so it must not change while serialized data exists.
	    /// </summary>
	    private const long uniqueKey = 639276723732218551L;
	}
}
