using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
    /// AST node corresponding to the: MergeViewGrant grammar rule. <para/>
    /// Syntax: MergeView any? View <para/>
    /// ================== <para/>
    /// Provides information about the MergeViewGrant. <para/>
    /// Reference: Oracle <para/>
    /// ================== <para/>
	/// See <see cref="OraPrivilegeGrants"/> <para/>
    /// Ast specification: <para/>
    /// ⇒ MergeView any? View <para/>
    /// Referenced by<para/>
    /// ⇒ <see cref="OraPrivilegeGrants"/> <para/>
    /// Children<para/>
    /// ⇒ <see cref="SqlKeyword.Merges"/> <para/>
    /// ⇒ <see cref="Option{T}"/> any <para/>
    /// ⇒ <see cref="SqlKeyword.View"/> <para/>
    /// </summary>
    public class OraMergeViewGrant : OraCompound, ISqlGrant
    {
		/// <summary>
		/// A DomainLookup for a node of type <see cref="SqlKeyword.Merges"/> with a name Merge.
		/// </summary>
		public readonly SqlKeyword  Merge;

		/// <summary>
		/// A DomainLookup for a node of type <see cref="SqlKeyword.Any"/> with a name Any.
		/// </summary>
		public readonly Option<SqlKeyword>  Any;

		/// <summary>
		/// A DomainLookup for a node of type <see cref="SqlKeyword.View"/> with a name View.
		/// </summary>
		public readonly SqlKeyword  View;

		
		/// <summary>
        /// A factory function used when a node is created via ValidatedNode.Create(). <para/>
        /// Syntactically this node type has <see cref="System.String.Name"/> OraMergeViewGrant. <para/>
        /// Syntax: MergeView any? View<para/>
        /// Children Syntax:
        /// <list type="bullet">
        /// <item>Merge: <see cref="SqlKeyword.Merges"/></item>
        /// <item>Any: <see cref="Option{T}"/> of  --  any</item>
        /// <item>View: <see cref="SqlKeyword.View"/></item>
        /// </list>
        /// </summary>
		/// <exception cref="System.ArgumentNullException">
        /// Thrown if any member is null.
        /// </exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMergeViewGrant(SqlKeyword merge, Option<SqlKeyword> any, SqlKeyword view) : this(MemberValidation(merge, view) ? merge : null, any, view, 0) { }
        /// <summary>
        /// Returns true only so it can sit in the constructor chain as a ternary condition; a null
        /// member makes it throw before any field is assigned. Any is not checked because it is an
        /// Option and an absent value is legal.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword merge, SqlKeyword view) {
            // The first null member wins, so when Merge and View are both null the exception names
            // Merge.
            var arg = (merge == null) ? nameof(Merge):
                      (view == null) ? nameof(View): null;
            if (arg != null) {
                throw new ArgumentNullException(arg, $"OraMergeViewGrant must not contain null members.");
            }
            return true;
        }



        /// <summary>
        /// The int parameter only separates this overload from the public one so it can skip
        /// validation; the deserializer calls it with 0 and its children are not re-checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMergeViewGrant(SqlKeyword merge, Option<SqlKeyword> any, SqlKeyword view, int __filler) 
          : base(default(int))
        {
            Merge = merge;
            Any = any;
            View = view;
        }



        /// <summary>
        /// A factory function used when a node is created via LocatedNode.Create(). <para/>
        /// Syntactically this node type has <see cref="System.String.Name"/> OraMergeViewGrant. <para/>
        /// Syntax: MergeView any? View<para/>
        /// Children Syntax:
        /// <list type="bullet">
        /// <item>Merge: <see cref="SqlKeyword.Merges"/></item>
        /// <item>Any: <see cref="Option{T}"/> of  --  any</item>
        /// <item>View: <see cref="SqlKeyword.View"/></item>
        /// </list>
        /// </summary>
		/// <param name="locationInfo">
		/// The source location for this node.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
        /// Thrown if any member is null.
        /// </exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMergeViewGrant(SqlKeyword merge, Option<SqlKeyword> any, SqlKeyword view, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(merge, view) ? merge : null, any, view) { }



        /// <summary>
        /// Skips member validation, so callers outside the validating constructor must not pass
        /// null Merge or View.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMergeViewGrant(ref LocationInfo locationInfo, SqlKeyword merge, Option<SqlKeyword> any, SqlKeyword view)
          : base(ref locationInfo, false)
        {
            Merge = merge;
            Any = any;
            View = view;
        }



        /// <summary>
        /// Used in all factory methods (except when an error node is being created).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMergeViewGrant(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }



        /// <summary>
        /// Used in the error factory method used to create an error node with plain text contents.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraMergeViewGrant(Sequence<PlainAtom> text)
          : base(text) { }



        /// <summary>
        /// Used in the error factory method used to create an error node with contents.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraMergeViewGrant(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }



        /// <summary>
        /// Used in deserialization.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMergeViewGrant(PlainAtom node) : base(node) { }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.MergeViewGrant; } }



        /// <summary>
        /// Slot order must match SlotCount and the serializer's write order: Merge, Any, View. Slot
        /// 1 is filled by the Option itself, so an absent Any still takes index 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Merge);
                case 1: return Any.Fill(ref slot);
                case 2: return slot.Fill(View);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }



        /// <summary>
        /// Counts the optional Any slot even when it is absent.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraMergeViewGrant, OraMergeViewGrant.Builder> Factory { 
            // Created lazily without a lock; two threads racing here can each build a NodeFactory,
            // and the last write wins.
            get { return OraMergeViewGrant.factory ?? (OraMergeViewGrant.factory = new NodeFactory()); }
        }
        


        /// <summary>
        /// A null any keeps the current Any. True puts in a fresh Any keyword and false removes it,
        /// so Any cannot be carried over as a token with its own location or comments unless any is
        /// left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMergeViewGrant Copy(bool? any = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // Merge and View are reused as they are, not cloned.
            var n = OraEmit.Instance.CreateMergeViewGrant(Merge, any.HasValue ? (any.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Any : (Option<SqlKeyword>)Option.Empty) : Any, View);
            TrackCopy(n, trackerTokenSource);
            return n;
        }



        /// <summary>
        /// Each child goes through the replacer, so a replaced keyword shows up in the rebuilt
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return OraEmit.Instance.CreateMergeViewGrant(ctx.Apply(Merge), ctx.Apply(Any), ctx.Apply(View));
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraMergeViewGrant, OraMergeViewGrant.Builder>
        {
            protected override OraMergeViewGrant CreateErrorNode(ref LocationInfo location) {
                return new OraMergeViewGrant(ref location);
            }
            protected override OraMergeViewGrant CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraMergeViewGrant(text);
            }
            public override OraMergeViewGrant.Builder CreateBuilder(OraMergeViewGrant node)
            {
                return new OraMergeViewGrant.Builder(node);
            }
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraMergeViewGrant>
        {
            /// <summary>
            /// The write order here must match the read order in CreateObject, or a stored node
            /// loads its children into the wrong fields.
            /// </summary>
            protected override void WriteChildren(OraMergeViewGrant node, SerializerContext ctx) {
                ctx.Write(node.Merge);
                node.Any.Serialize(ctx);
                ctx.Write(node.View);
            }
            protected override OraMergeViewGrant CreateObject(SerializerContext ctx) {
                // The Option is read between the two keywords, matching WriteChildren.
                return new OraMergeViewGrant((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }
            /// <summary>
            /// This key ties stored data to this serializer; changing it stops nodes saved earlier
            /// from loading.
            /// </summary>
            public override long Key { get { return OraMergeViewGrant.uniqueKey; } }
        }



        /// <summary>
        /// Use this class to create instances of <see cref="OraMergeViewGrant"/>.
        /// </summary>
        /// <seealso cref="OraMergeViewGrant.Factory"/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraMergeViewGrant>
        {
            /// <summary>
            /// Null means "leave Any as it is" when building from an origin, and "no Any" when
            /// building a new node.
            /// </summary>
            private bool? any;
            public Builder(OraMergeViewGrant origin = null) : base(origin) {
                if (origin != null) {
                    // Left null when the origin has no Any. Copy then keeps that absence, which
                    // gives the same result as false.
                    if (origin.Any.HasValue) {
                        any = origin.Any.HasValue;
                    }
                }
            }

            public override int TypeId { get { return OraConstants.MergeViewGrant; } }

            public bool? Any {
                get { return any; }
                set { any = value; SetModified(); }
            }

            /// <summary>
            /// Any origin goes through Copy, which keeps the other members and applies only the Any
            /// choice.
            /// </summary>
            protected override OraMergeViewGrant BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(any, CopyTrackerToken);
                }
                try {
                    // Only Any and the comments are passed, so the emitter has to supply the fixed
                    // Merge and View keywords itself.
                    return OraEmit.Instance.MergeViewGrant(any, base.Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
		#region Factory
        private const long uniqueKey = 639276723779636770;
        
        private static NodeFactory factory;

        /// <summary>
        /// The name that this AST node uses to designate itself.
        /// </summary>
        public const string NodeName = "MergeViewGrant";
		#endregion
    }
}
