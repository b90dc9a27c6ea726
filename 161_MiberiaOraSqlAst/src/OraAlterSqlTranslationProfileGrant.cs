/*
 * Represents a grant node whose children are the Alter and Any keywords and a translation profile
 * object, held in readonly fields. Nodes are made in several ways: by validating constructors, by
 * the emitter through Copy, Replace and the Builder, by the serializer, or as error nodes from the
 * nested factory. GetSlot exposes the children in the fixed order Alter, Any, TranslationProfile.
 * The serializer writes and reads them in that same order. The Builder tracks only the profile, so
 * edits through it can change nothing but that child.
 */
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents the AlterSqlTranslationProfileGrant node
    /// </summary>
    public class OraAlterSqlTranslationProfileGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// These three fields are assigned only by the member constructors. They stay null on nodes
        /// made by the error, text and atom constructors.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Any;
        public readonly OraSqlTranslationProfileObject TranslationProfile;
        public const string NodeName = "AlterSqlTranslationProfileGrant";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779168414L;

        /// <summary>
        /// Validation runs inside the chained initializer because no statement can come before a
        /// this(...) call. MemberValidation either returns true or throws, so the conditional
        /// always passes alter through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSqlTranslationProfileGrant(SqlKeyword alter, SqlKeyword any, OraSqlTranslationProfileObject translationProfile)
            : this((MemberValidation(alter, any, translationProfile))?(alter):(null), any, translationProfile, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, OraSqlTranslationProfileObject translationProfile)
        {
            // Picks the first null member in the order Alter, Any, TranslationProfile. For
            // example, with alter set and both any and translationProfile null, the exception's
            // parameter name is "Any".
            string exceptionMsg = (alter == null) ? ("Alter")
                                : (any == null) ? ("Any")
                                : (translationProfile == null) ? ("TranslationProfile")
                                : null;

            if (exceptionMsg != null)
            {
                throw new System.ArgumentNullException(exceptionMsg, "OraAlterSqlTranslationProfileGrant must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the fields with no null checks. The int argument only keeps this signature apart
        /// from the validating three-argument constructor. The serializer's CreateObject builds
        /// nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSqlTranslationProfileGrant(SqlKeyword alter, SqlKeyword any, OraSqlTranslationProfileObject translationProfile, int __filler)
            : base(0)
        {
            this.Alter = alter;
            this.Any = any;
            this.TranslationProfile = translationProfile;
        }

        /// <summary>
        /// Same validation-in-initializer pattern as the constructor above, but it also carries the
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSqlTranslationProfileGrant(SqlKeyword alter, SqlKeyword any, OraSqlTranslationProfileObject translationProfile, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(alter, any, translationProfile))?(alter):(null), any, translationProfile) 
        {
        }

        /// <summary>
        /// Passes false to the base, which marks a normal node, going by the isError parameter of
        /// the next constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSqlTranslationProfileGrant (ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, OraSqlTranslationProfileObject translationProfile)
            : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Any = any;
            this.TranslationProfile = translationProfile;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterSqlTranslationProfileGrant(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it and leaves all three fields
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSqlTranslationProfileGrant(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

        /// <summary>
        /// Builds the location-only error node NodeFactory creates: passes true as the base flag
        /// and assigns no fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSqlTranslationProfileGrant (ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterSqlTranslationProfileGrant(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.AlterSqlTranslationProfileGrant; }
        }

        /// <summary>
        /// Maps a slot index to a child in field order. Any index outside 0 to 2 throws
        /// ArgumentException, so SlotCount must stay in step with these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(Any);
                case 2:
                    return slot.Fill(TranslationProfile);                    
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }            
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { 
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterSqlTranslationProfileGrant, OraAlterSqlTranslationProfileGrant.Builder> Factory
        {
            get 
            { 
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only the profile can be swapped; passing null keeps the current one, so a copy can never
        /// clear it. Alter and Any are passed along as the same references. TrackCopy then records
        /// the copy against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterSqlTranslationProfileGrant Copy (OraSqlTranslationProfileObject translationProfile = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateAlterSqlTranslationProfileGrant(Alter,Any,translationProfile??TranslationProfile);
            TrackCopy (copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            // Every child is run through ctx.Apply, and a new node is built from the three
            // results.
            return OraEmit.Instance.CreateAlterSqlTranslationProfileGrant(ctx.Apply(Alter),ctx.Apply(Any),ctx.Apply(TranslationProfile));
        }



        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterSqlTranslationProfileGrant, OraAlterSqlTranslationProfileGrant.Builder>
        {

            protected override OraAlterSqlTranslationProfileGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterSqlTranslationProfileGrant(ref location);
            }

            protected override OraAlterSqlTranslationProfileGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterSqlTranslationProfileGrant(text);
            }

            public override OraAlterSqlTranslationProfileGrant.Builder CreateBuilder(OraAlterSqlTranslationProfileGrant node)
            {
                return new OraAlterSqlTranslationProfileGrant.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterSqlTranslationProfileGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraAlterSqlTranslationProfileGrant node, SerializerContext ctx)
            {
				// This write order must match the read order in CreateObject.
				ctx.Write(node.Alter);
				ctx.Write(node.Any);
				ctx.Write(node.TranslationProfile);
            }

            protected override OraAlterSqlTranslationProfileGrant CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls take the children
                // in the order WriteChildren wrote them.
                return new OraAlterSqlTranslationProfileGrant((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(OraSqlTranslationProfileObject)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterSqlTranslationProfileGrant>
        {
			/// <summary>
			/// The only member this builder tracks; the keywords have no setter here.
			/// </summary>
			private Member<OraSqlTranslationProfileObject> translationProfile;

            public Builder(OraAlterSqlTranslationProfileGrant origin = null)
                : base(origin)
            {
                // With an origin, the stored value is seeded from it, so BuildImpl still has the
                // current profile when the property is never set.
                if (origin != null)
                {
					translationProfile.Value = origin.TranslationProfile;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.AlterSqlTranslationProfileGrant; }
            }

			public OraSqlTranslationProfileObject TranslationProfile
			{
				get
				{
					return translationProfile.Value;
				}
				set
				{
					// The throw expression rejects null before SetValue runs.
					translationProfile.SetValue(value??throw new System.ArgumentNullException("value","TranslationProfile value can't be null."),this);
				}
			}


			public TBuilder GetTranslationProfileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraSqlTranslationProfileObject
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passing the field by ref lets the base method store a nested builder in it or
				// reuse the one already there.
				return GetBuilder(factory, ref translationProfile);
			}

			public void SetTranslationProfileBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraSqlTranslationProfileObject
			{
				// A builder stored here wins over Value when BuildImpl runs.
				translationProfile.SetBuilder(builder,this);
			}

			public MemberProxy<OraSqlTranslationProfileObject> GetTranslationProfileSlot()
			{
				// The ref-returning lambda gives the proxy direct access to this builder's own
				// field.
				return CreateMemberProxy<Builder, OraSqlTranslationProfileObject>(this, builder => ref builder.translationProfile);
			}
			
            protected override OraAlterSqlTranslationProfileGrant BuildImpl()
            {
                if (Origin != null)
                {
                    // A nested builder's result wins over the stored value. If both are null, Copy
                    // gets null and keeps the origin's profile.
                    return Origin.Copy(translationProfile.Builder?.Build()??translationProfile.Value, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the emitter gets only the profile and the collected
                    // Comments.
                    return OraEmit.Instance.AlterSqlTranslationProfileGrant(translationProfile.Builder?.Build()??translationProfile.Value,Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
