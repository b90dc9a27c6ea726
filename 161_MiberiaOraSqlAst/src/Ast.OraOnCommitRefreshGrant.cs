using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
    /// AST node corresponding to the: OnCommitRefreshGrant grammar rule. <para/>
    /// Syntax: on commit refresh <para/>
    /// ================== <para/>
    /// Provides information about the OnCommitRefreshGrant. <para/>
    /// Reference: Oracle <para/>
    /// ================== <para/>
	/// See <see cref="OraPrivilegeGrants"/> <para/>
    /// Ast specification: <para/>
    /// ⇒ on commit refresh <para/>
    /// Referenced by<para/>
    /// ⇒ <see cref="OraPrivilegeGrants"/> <para/>
    /// Children<para/>
    /// ⇒ <see cref="SqlKeyword.On"/> <para/>
    /// ⇒ <see cref="SqlKeyword.Commit"/> <para/>
    /// ⇒ <see cref="SqlKeyword.Refresh"/> <para/>
    /// </summary>
    public class OraOnCommitRefreshGrant : OraCompound, ISqlGrant
    {
		/// <summary>
		/// A DomainLookup for a node of type <see cref="SqlKeyword.On"/> with a name On.
		/// </summary>
		public readonly SqlKeyword  On;

		/// <summary>
		/// A DomainLookup for a node of type <see cref="SqlKeyword.Commit"/> with a name Commit.
		/// </summary>
		public readonly SqlKeyword  Commit;

		/// <summary>
		/// A DomainLookup for a node of type <see cref="SqlKeyword.Refresh"/> with a name Refresh.
		/// </summary>
		public readonly SqlKeyword  Refresh;

		
		/// <summary>
        /// A factory function used when a node is created via ValidatedNode.Create(). <para/>
        /// Syntactically this node type has <see cref="System.String.Name"/> OraOnCommitRefreshGrant. <para/>
        /// Syntax: on commit refresh<para/>
        /// Children Syntax:
        /// <list type="bullet">
        /// <item>On: <see cref="SqlKeyword.On"/></item>
        /// <item>Commit: <see cref="SqlKeyword.Commit"/></item>
        /// <item>Refresh: <see cref="SqlKeyword.Refresh"/></item>
        /// </list>
        /// </summary>
		/// <exception cref="System.ArgumentNullException">
        /// Thrown if any member is null.
        /// </exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOnCommitRefreshGrant(SqlKeyword on, SqlKeyword commit, SqlKeyword refresh) : this(MemberValidation(on, commit, refresh) ? on : null, commit, refresh, 0) { }
        /// <summary>
        /// Returns true only so it can sit in the constructor chain as a ternary condition; any
        /// null keyword throws before a field is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword on, SqlKeyword commit, SqlKeyword refresh) {
            // Checked in source order, so the exception names the first missing keyword.
            var arg = (on == null) ? nameof(On):
                      (commit == null) ? nameof(Commit):
                      (refresh == null) ? nameof(Refresh): null;
            if (arg != null) {
                throw new ArgumentNullException(arg, $"OraOnCommitRefreshGrant must not contain null members.");
            }
            return true;
        }



        /// <summary>
        /// The int parameter only separates this overload so it can skip validation; it is used by
        /// deserialization with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOnCommitRefreshGrant(SqlKeyword on, SqlKeyword commit, SqlKeyword refresh, int __filler) 
          : base(default(int))
        {
            On = on;
            Commit = commit;
            Refresh = refresh;
        }



        /// <summary>
        /// A factory function used when a node is created via LocatedNode.Create(). <para/>
        /// Syntactically this node type has <see cref="System.String.Name"/> OraOnCommitRefreshGrant. <para/>
        /// Syntax: on commit refresh<para/>
        /// Children Syntax:
        /// <list type="bullet">
        /// <item>On: <see cref="SqlKeyword.On"/></item>
        /// <item>Commit: <see cref="SqlKeyword.Commit"/></item>
        /// <item>Refresh: <see cref="SqlKeyword.Refresh"/></item>
        /// </list>
        /// </summary>
		/// <param name="locationInfo">
		/// The source location for this node.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
        /// Thrown if any member is null.
        /// </exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOnCommitRefreshGrant(SqlKeyword on, SqlKeyword commit, SqlKeyword refresh, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, commit, refresh) ? on : null, commit, refresh) { }



        /// <summary>
        /// Skips member validation, so callers other than the validating constructor must pass
        /// three non-null keywords.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOnCommitRefreshGrant(ref LocationInfo locationInfo, SqlKeyword on, SqlKeyword commit, SqlKeyword refresh)
          : base(ref locationInfo, false)
        {
            On = on;
            Commit = commit;
            Refresh = refresh;
        }



        /// <summary>
        /// Used in all factory methods (except when an error node is being created).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOnCommitRefreshGrant(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }



        /// <summary>
        /// Used in the error factory method used to create an error node with plain text contents.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraOnCommitRefreshGrant(Sequence<PlainAtom> text)
          : base(text) { }



        /// <summary>
        /// Used in the error factory method used to create an error node with contents.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraOnCommitRefreshGrant(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }



        /// <summary>
        /// Used in deserialization.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraOnCommitRefreshGrant(PlainAtom node) : base(node) { }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.OnCommitRefreshGrant; } }



        /// <summary>
        /// The slot order On, Commit, Refresh must stay in step with SlotCount and the serializer's
        /// write order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(On);
                case 1: return slot.Fill(Commit);
                case 2: return slot.Fill(Refresh);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraOnCommitRefreshGrant, OraOnCommitRefreshGrant.Builder> Factory { 
            // Created lazily without a lock, so a race can build two factories; the last one is
            // kept.
            get { return OraOnCommitRefreshGrant.factory ?? (OraOnCommitRefreshGrant.factory = new NodeFactory()); }
        }
        


        /// <summary>
        /// The copy has no parameters to change because every child is a fixed keyword; the same
        /// keyword instances are reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraOnCommitRefreshGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var n = OraEmit.Instance.CreateOnCommitRefreshGrant(On, Commit, Refresh);
            TrackCopy(n, trackerTokenSource);
            return n;
        }



        /// <summary>
        /// Keywords are passed through the replacer, so a substituted keyword ends up in the new
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return OraEmit.Instance.CreateOnCommitRefreshGrant(ctx.Apply(On), ctx.Apply(Commit), ctx.Apply(Refresh));
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraOnCommitRefreshGrant, OraOnCommitRefreshGrant.Builder>
        {
            protected override OraOnCommitRefreshGrant CreateErrorNode(ref LocationInfo location) {
                return new OraOnCommitRefreshGrant(ref location);
            }
            protected override OraOnCommitRefreshGrant CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraOnCommitRefreshGrant(text);
            }
            public override OraOnCommitRefreshGrant.Builder CreateBuilder(OraOnCommitRefreshGrant node)
            {
                return new OraOnCommitRefreshGrant.Builder(node);
            }
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraOnCommitRefreshGrant>
        {
            /// <summary>
            /// Must stay in the same order as the three reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraOnCommitRefreshGrant node, SerializerContext ctx) {
                ctx.Write(node.On);
                ctx.Write(node.Commit);
                ctx.Write(node.Refresh);
            }
            protected override OraOnCommitRefreshGrant CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the reads fill On, Commit and Refresh
                // in the order they were written.
                return new OraOnCommitRefreshGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
            /// <summary>
            /// Keeps stored data matched to this serializer; changing it breaks loading of nodes
            /// saved earlier.
            /// </summary>
            public override long Key { get { return OraOnCommitRefreshGrant.uniqueKey; } }
        }



        /// <summary>
        /// Use this class to create instances of <see cref="OraOnCommitRefreshGrant"/>.
        /// </summary>
        /// <seealso cref="OraOnCommitRefreshGrant.Factory"/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraOnCommitRefreshGrant>
        {
            /// <summary>
            /// Has no settable members, since the whole node is a fixed keyword sequence.
            /// </summary>
            public Builder(OraOnCommitRefreshGrant origin = null) : base(origin) { }

            public override int TypeId { get { return OraConstants.OnCommitRefreshGrant; } }


            /// <summary>
            /// With an origin, the build is a plain copy and the builder's comments are not passed
            /// on.
            /// </summary>
            protected override OraOnCommitRefreshGrant BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    // The emitter supplies all three keywords; only the comments come from the
                    // builder.
                    return OraEmit.Instance.OnCommitRefreshGrant(base.Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
		#region Factory
        private const long uniqueKey = 639276723779639416;
        
        private static NodeFactory factory;

        /// <summary>
        /// The name that this AST node uses to designate itself.
        /// </summary>
        public const string NodeName = "OnCommitRefreshGrant";
		#endregion
    }
}
