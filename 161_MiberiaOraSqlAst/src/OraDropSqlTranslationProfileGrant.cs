/*
 * A syntax-tree node for a grant made of two keyword children, Drop and Any, and a
 * translation-profile object; the profile is the only child a caller can change when copying or
 * building. The internal constructors reject a null child and name the first one found, while the
 * serializer and error-node paths skip that check. GetSlot and SlotCount expose the three children
 * by index, the nested Serializer writes and reads them in that order, and Copy and Replace
 * rebuild the node through OraEmit. The nested Builder keeps the profile as a plain value or a
 * nested builder and prefers the nested builder's output at build time.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraDropSqlTranslationProfileGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Children are in slot order Drop, Any, TranslationProfile, the same order GetSlot, the
        /// serializer and Copy keep.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly OraSqlTranslationProfileObject TranslationProfile;

        public const string NodeName = "DropSqlTranslationProfileGrant";

        /// <summary>
        /// The null check runs inside the chained-constructor argument before any field is set; it
        /// either throws or returns true, so drop is always passed on to the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropSqlTranslationProfileGrant(SqlKeyword drop, SqlKeyword any, OraSqlTranslationProfileObject translationProfile) : this( MemberValidation( drop, any, translationProfile ) ? drop : null, any, translationProfile, 0)
        {
        }

        /// <summary>
        /// Reports only the first null in the order Drop, Any, TranslationProfile; with both
        /// keywords set and no profile, the parameter name is TranslationProfile.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlKeyword drop, SqlKeyword any, OraSqlTranslationProfileObject translationProfile)
        {
            var offendingMemberName = drop is null ? nameof( Drop ) : any is null ? nameof( Any ) : translationProfile is null ? nameof( TranslationProfile ) : null;
            if (offendingMemberName != null)
                throw new System.ArgumentNullException(offendingMemberName, "OraDropSqlTranslationProfileGrant must not contain null members.");
            else
                return true;
        }

        /// <summary>
        /// Assigns without checks; the validating constructor and the serializer's CreateObject
        /// both end here, and the int argument only selects this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropSqlTranslationProfileGrant(SqlKeyword drop, SqlKeyword any, OraSqlTranslationProfileObject translationProfile, int __filler) : base(0)
        {
            Drop = drop;
            Any = any;
            TranslationProfile = translationProfile;
        }

        /// <summary>
        /// The validating form that also hands the location info to the base with the error flag
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropSqlTranslationProfileGrant(SqlKeyword drop, SqlKeyword any, OraSqlTranslationProfileObject translationProfile, ref LocationInfo locationInfo) : this( ref locationInfo, MemberValidation( drop, any, translationProfile ) ? drop : null, any, translationProfile)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDropSqlTranslationProfileGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraSqlTranslationProfileObject translationProfile) : base(ref locationInfo, false)
        {
            Drop = drop;
            Any = any;
            TranslationProfile = translationProfile;
        }

        [ExcludeFromCodeCoverage]
        protected OraDropSqlTranslationProfileGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory builds error nodes with this constructor and with the location-only one
        /// below, which passes true as the error flag; the children stay null on both.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropSqlTranslationProfileGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDropSqlTranslationProfileGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDropSqlTranslationProfileGrant(PlainAtom node) : base( node )
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.DropSqlTranslationProfileGrant;

        /// <summary>
        /// Index 2 yields the profile object and 3 throws, so these cases must match SlotCount 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Drop),
            1 => slot.Fill(Any),
            2 => slot.Fill(TranslationProfile),
			_ => throw new System.ArgumentException("Index out of bounds"),
		};

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on first access of Factory and reused afterwards.
        /// </summary>
        private static Factory<OraDropSqlTranslationProfileGrant, Builder>? factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraDropSqlTranslationProfileGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDropSqlTranslationProfileGrant, Builder>
        {
            protected override OraDropSqlTranslationProfileGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraDropSqlTranslationProfileGrant( ref location );
            }

            protected override OraDropSqlTranslationProfileGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDropSqlTranslationProfileGrant( text );
            }

            public override Builder CreateBuilder(OraDropSqlTranslationProfileGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key links it to uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDropSqlTranslationProfileGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject reads the children back in this exact order and casts each one, so both
            /// sides must change together.
            /// </summary>
            protected override void WriteChildren(OraDropSqlTranslationProfileGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.TranslationProfile);
			}

            /// <summary>
            /// Goes through the filler constructor, so the values read here are not null-checked.
            /// </summary>
            protected override OraDropSqlTranslationProfileGrant CreateObject(SerializerContext ctx)
            {
                return new OraDropSqlTranslationProfileGrant
                (
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (OraSqlTranslationProfileObject)ctx.Read(),
                    0
				);
			}
		}

		private const long uniqueKey = 639276723779558127L;

        /// <summary>
        /// A non-null translationProfile replaces the profile in the copy, while null keeps this
        /// node's own, and the two keywords are always reused. For example, Copy() gives a node
        /// with the same three children, and Copy(p) gives one whose third child is p. The new node
        /// is then handed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropSqlTranslationProfileGrant Copy(OraSqlTranslationProfileObject? translationProfile = default, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var copy = OraEmit.Instance.CreateDropSqlTranslationProfileGrant(Drop, Any, translationProfile ?? TranslationProfile);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
		}

        /// <summary>
        /// Passes each child through the replacer context and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDropSqlTranslationProfileGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(TranslationProfile));
		}

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropSqlTranslationProfileGrant>
        {

            /// <summary>
            /// Holds the profile either as a stored value or as a nested builder.
            /// </summary>
            private Member<OraSqlTranslationProfileObject> translationProfile;

            /// <summary>
            /// Seeds the member from the origin, so editing an existing node starts from its
            /// current profile.
            /// </summary>
            public Builder(OraDropSqlTranslationProfileGrant? origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.translationProfile.Value = origin.TranslationProfile;
                }
                return;
			}

            public override int TypeId => OraConstants.DropSqlTranslationProfileGrant;


            /// <summary>
            /// The setter rejects null with ArgumentNullException before storing the value through
            /// the member.
            /// </summary>
            public OraSqlTranslationProfileObject TranslationProfile { get => translationProfile.Value; set => translationProfile.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TranslationProfile value can't be null."), this); }

            /// <summary>
            /// Gets a nested profile builder through GetBuilder with the given factory and keeps it
            /// in the member, passed by reference; at build time its output takes precedence over
            /// any stored value.
            /// </summary>
            public TBuilder GetTranslationProfileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraSqlTranslationProfileObject where TBuilder : BaseBuilder, IAstBuilder<TNode> 
                => GetBuilder(factory, ref this.translationProfile);

            public void SetTranslationProfileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraSqlTranslationProfileObject 
                => translationProfile.SetBuilder(builder, this);

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's
            /// translationProfile field itself.
            /// </summary>
            public MemberProxy<OraSqlTranslationProfileObject> GetTranslationProfileSlot() 
                => CreateMemberProxy(this, x => ref x.translationProfile);

            /// <summary>
            /// The profile is the nested builder's result if one was set, else the stored value.
            /// With an origin, that profile goes to Copy, where null falls back to the origin's own
            /// profile; for example, an untouched builder made from node n returns a copy of n.
            /// Without an origin, OraEmit builds the node from the profile and the comments, and an
            /// ArgumentNullException from that call is rethrown as the base builder's
            /// missing-member exception.
            /// </summary>
            protected override OraDropSqlTranslationProfileGrant BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(translationProfile.Builder?.Build() ?? translationProfile.Value, base.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.DropSqlTranslationProfileGrant(translationProfile.Builder?.Build() ?? translationProfile.Value, base.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}
