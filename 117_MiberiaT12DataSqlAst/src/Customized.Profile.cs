/*
 * Represents a profile option in the syntax tree as an immutable node with three required
 * children: a keyword, an operator and a profile value. The public constructors reject any null
 * child before the chained constructor stores them. The filler constructor used by deserialization
 * and the error-node constructors skip that check. GetSlot, the serializer and Replace visit the
 * children in one shared order. The nested Builder edits only the profile value and makes a node
 * either by copying an origin or by calling TdEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdProfile : TdOption
    {
        /// <summary>
        /// Each of these three fields is assigned once in a constructor and read positionally as
        /// slots 0 to 2 by GetSlot.
        /// </summary>
        public readonly SqlKeyword Profile;
        public readonly SqlOperator Equal;
        public readonly TdProfileValue ProfileValue;

        public const string NodeName = @"Profile";

        /// <summary>
        /// Returned as the Key of the nested Serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723624432779L;
        
        #region Constructors

        /// <summary>
        /// Validation runs in the initializer, ahead of the chained constructor. It throws on a
        /// null child or yields true, so profile is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdProfile(SqlKeyword profile, SqlOperator equal, TdProfileValue profileValue)
            : this(MemberValidation(profile, equal, profileValue) ? profile : null, equal, profileValue, 0)
        { 
        } 

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword profile, SqlOperator equal, TdProfileValue profileValue)
        {
            // Only the first null child is reported, checked in the order Profile, Equal,
            // ProfileValue. If Profile and ProfileValue are both null, the message names Profile.
            var v__fld = profile == null ? @"Profile" : equal == null ? "Equal" : profileValue == null ? "ProfileValue" : null;
            if (v__fld != null)
                throw new ArgumentNullException(v__fld, @"TdProfile must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this signature from the validating one. It assigns
        /// the children without any null check and is what CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdProfile(SqlKeyword profile, SqlOperator equal, TdProfileValue profileValue, int __filler)
            : base(0)
        {
            this.Profile = profile;
            this.Equal = equal;
            this.ProfileValue = profileValue;
        }

        /// <summary>
        /// Same validation as the first internal constructor, plus a recorded source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdProfile(SqlKeyword profile, SqlOperator equal, TdProfileValue profileValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(profile, equal, profileValue) ? profile : null, equal, profileValue)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdProfile(ref LocationInfo locationInfo, SqlKeyword profile, SqlOperator equal, TdProfileValue profileValue)
            : base(ref locationInfo, false)
        {
            this.Profile = profile;
            this.Equal = equal;
            this.ProfileValue = profileValue;
        }

        [ExcludeFromCodeCoverage]
        protected TdProfile(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory for an error node built from raw text. No children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdProfile(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: isError is true and all three fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdProfile(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdProfile(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.Profile; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Order must match SlotCount and the serializer's write order. An index outside 0 to 2
            // throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Profile);
                case 1: return slot.Fill(Equal);
                case 2: return slot.Fill(ProfileValue);
                default: throw new ArgumentException(@"Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }


        #region AstFactory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdProfile, Builder>
        {
            protected override TdProfile CreateErrorNode(ref LocationInfo location)
            {
                return new TdProfile(ref location);
            }

            protected override TdProfile CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdProfile(text);
            }

            public override Builder CreateBuilder(TdProfile node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdProfile, Builder> Factory
        {
            // Created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Profile and Equal are always taken from this node. A null profileValue keeps the current
        /// ProfileValue, so Copy() with no arguments duplicates the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdProfile Copy(TdProfileValue profileValue = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = TdEmit.Instance.CreateProfile(Profile, Equal, profileValue ?? ProfileValue);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and the results form a new node.
            return TdEmit.Instance.CreateProfile(ctx.Apply(Profile), ctx.Apply(Equal), ctx.Apply(ProfileValue));
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdProfile>
        {
            public override Int64 Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdProfile node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Written as Profile, Equal, ProfileValue, which is the same order CreateObject
                // casts and reads them.
                ctx.Write(node.Profile);
                ctx.Write(node.Equal);
                ctx.Write(node.ProfileValue);
            }

            protected override TdProfile CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The filler constructor is used here, so deserialized nodes are not null-checked.
                return new TdProfile((SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (TdProfileValue)ctx.Read(), 0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdProfile>
        {
            private Member<TdProfileValue> profileValue;

            public Builder(TdProfile origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Copies only ProfileValue from the origin. Profile and Equal reach the result
                    // later through Origin.Copy.
                    this.profileValue.Value = origin.ProfileValue;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.Profile;
                }
            }

            public TdProfileValue ProfileValue
            {
                get { return profileValue.Value; }
                set
                {
                    // Rejects null immediately and otherwise stores the value through SetValue
                    // with this builder.
                    profileValue.SetValue((value ?? throw new ArgumentNullException("value", "ProfileValue value can't be null.")),
                        this);
                }
            }

            public TBuilder GetProfileValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdProfileValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Links this member to a builder of the given node type so the profile value can
                // be edited in place.
                return GetBuilder<TdProfileValue, TNode, TBuilder>(factory, ref profileValue);
            }

            public void SetProfileValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdProfileValue
            {
                profileValue.SetBuilder(builder, this);
            }

            public MemberProxy<TdProfileValue> GetProfileValueSlot()
            {
                return CreateMemberProxy(this, b => ref b.profileValue);
            }
            
            /// <summary>
            /// With an origin, the builder copies it and keeps its Profile and Equal. Without one,
            /// TdEmit.Profile gets only the profile value and the comments.
            /// </summary>
            protected override TdProfile BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(profileValue.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.Profile(profileValue.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from TdEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
