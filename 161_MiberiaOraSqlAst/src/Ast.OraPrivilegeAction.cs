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
    /// AST node corresponding to the: PrivilegeAction grammar rule. <para/>
    /// Syntax: OraPrivilegeKeyword <para/>
    /// ================== <para/>
    /// Provides information about the PrivilegeAction. <para/>
    /// Reference: Oracle <para/>
    /// ================== <para/>
	/// See <see cref="OraPrivilegeGrants"/> <para/>
    /// Ast specification: <para/>
    /// ⇒ OraPrivilegeKeyword <para/>
    /// Referenced by<para/>
    /// ⇒ <see cref="OraPrivilegeGrants"/> <para/>
    /// Children<para/>
    /// ⇒ <see cref="OraPrivilegeKeyword"/> <para/>
    /// </summary>
    public class OraPrivilegeAction : OraCompound, ISqlAction
    {
		/// <summary>
		/// A DomainLookup for a node of type <see cref="OraPrivilegeKeyword"/> with a name PrivilegeAction.
		/// </summary>
		public readonly OraPrivilegeKeyword  PrivilegeAction;

		
		/// <summary>
        /// A factory function used when a node is created via ValidatedNode.Create(). <para/>
        /// Syntactically this node type has <see cref="System.String.Name"/> OraPrivilegeAction. <para/>
        /// Syntax: OraPrivilegeKeyword<para/>
        /// Children Syntax:
        /// <list type="bullet">
        /// <item>PrivilegeAction: <see cref="OraPrivilegeKeyword"/></item>
        /// </list>
        /// </summary>
		/// <exception cref="System.ArgumentNullException">
        /// Thrown if any member is null.
        /// </exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPrivilegeAction(OraPrivilegeKeyword privilegeAction) : this(MemberValidation(privilegeAction) ? privilegeAction : null, 0) { }
        /// <summary>
        /// Returns true only so it can be used as a ternary condition in the constructor chain; a
        /// null keyword throws before the field is set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPrivilegeKeyword privilegeAction) {
            var arg = (privilegeAction == null) ? nameof(PrivilegeAction): null;
            if (arg != null) {
                throw new ArgumentNullException(arg, $"OraPrivilegeAction must not contain null members.");
            }
            return true;
        }



        /// <summary>
        /// The int parameter only separates this overload so it can skip validation;
        /// deserialization calls it with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrivilegeAction(OraPrivilegeKeyword privilegeAction, int __filler) 
          : base(default(int))
        {
            PrivilegeAction = privilegeAction;
        }



        /// <summary>
        /// A factory function used when a node is created via LocatedNode.Create(). <para/>
        /// Syntactically this node type has <see cref="System.String.Name"/> OraPrivilegeAction. <para/>
        /// Syntax: OraPrivilegeKeyword<para/>
        /// Children Syntax:
        /// <list type="bullet">
        /// <item>PrivilegeAction: <see cref="OraPrivilegeKeyword"/></item>
        /// </list>
        /// </summary>
		/// <param name="locationInfo">
		/// The source location for this node.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
        /// Thrown if any member is null.
        /// </exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPrivilegeAction(OraPrivilegeKeyword privilegeAction, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(privilegeAction) ? privilegeAction : null) { }



        /// <summary>
        /// Skips validation, so a null keyword passed here directly would be stored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrivilegeAction(ref LocationInfo locationInfo, OraPrivilegeKeyword privilegeAction)
          : base(ref locationInfo, false)
        {
            PrivilegeAction = privilegeAction;
        }



        /// <summary>
        /// Used in all factory methods (except when an error node is being created).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrivilegeAction(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }



        /// <summary>
        /// Used in the error factory method used to create an error node with plain text contents.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPrivilegeAction(Sequence<PlainAtom> text)
          : base(text) { }



        /// <summary>
        /// Used in the error factory method used to create an error node with contents.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPrivilegeAction(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }



        /// <summary>
        /// Used in deserialization.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrivilegeAction(PlainAtom node) : base(node) { }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PrivilegeAction; } }



        /// <summary>
        /// Only index 0 is valid, matching a SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(PrivilegeAction);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraPrivilegeAction, OraPrivilegeAction.Builder> Factory { 
            // Created lazily without a lock; a race may build two factories, and the last one is
            // kept.
            get { return OraPrivilegeAction.factory ?? (OraPrivilegeAction.factory = new NodeFactory()); }
        }
        


        /// <summary>
        /// A null privilegeAction means "keep the current keyword", so Copy cannot be used to clear
        /// it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPrivilegeAction Copy(OraPrivilegeKeyword privilegeAction = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var n = OraEmit.Instance.CreatePrivilegeAction(privilegeAction ?? this.PrivilegeAction);
            TrackCopy(n, trackerTokenSource);
            return n;
        }



        /// <summary>
        /// The replacer may swap the keyword for a different OraPrivilegeKeyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return OraEmit.Instance.CreatePrivilegeAction(ctx.Apply(PrivilegeAction));
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPrivilegeAction, OraPrivilegeAction.Builder>
        {
            protected override OraPrivilegeAction CreateErrorNode(ref LocationInfo location) {
                return new OraPrivilegeAction(ref location);
            }
            protected override OraPrivilegeAction CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraPrivilegeAction(text);
            }
            public override OraPrivilegeAction.Builder CreateBuilder(OraPrivilegeAction node)
            {
                return new OraPrivilegeAction.Builder(node);
            }
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPrivilegeAction>
        {
            /// <summary>
            /// This single write must match the single read in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraPrivilegeAction node, SerializerContext ctx) {
                ctx.Write(node.PrivilegeAction);
            }
            protected override OraPrivilegeAction CreateObject(SerializerContext ctx) {
                // Bypasses validation, so a stored null would load as a node with a null
                // PrivilegeAction.
                return new OraPrivilegeAction((OraPrivilegeKeyword)ctx.Read(), 0);
            }
            /// <summary>
            /// Ties stored data to this serializer; changing it breaks loading of nodes saved
            /// earlier.
            /// </summary>
            public override long Key { get { return OraPrivilegeAction.uniqueKey; } }
        }



        /// <summary>
        /// Use this class to create instances of <see cref="OraPrivilegeAction"/>.
        /// </summary>
        /// <seealso cref="OraPrivilegeAction.Factory"/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraPrivilegeAction>
        {
            private OraPrivilegeKeyword privilegeAction;
            public Builder(OraPrivilegeAction origin = null) : base(origin) {
                if (origin != null) {
                    // Starts from the origin's keyword, so building without setting anything gives
                    // an unchanged copy.
                    this.privilegeAction = origin.PrivilegeAction;
                }
            }

            public override int TypeId { get { return OraConstants.PrivilegeAction; } }

            /// <summary>
            /// Null is refused only for a builder with no origin. With an origin, null is stored
            /// here and BuildImpl's Copy falls back to the origin's keyword.
            /// </summary>
            public OraPrivilegeKeyword PrivilegeAction {
                get { return this.privilegeAction; }
                set {
                    // Origin is checked rather than the value alone, so clearing the keyword is
                    // allowed only when an origin can supply it again.
                    if ((Origin == null) && (value == null)) {
                        throw new ArgumentNullException(nameof(value), $"PrivilegeAction value can't be null.");
                    }
                    this.privilegeAction = value; SetModified();
                }
            }

            /// <summary>
            /// A builder with no origin whose keyword was never set passes null to the emitter, and
            /// that failure is turned into a missing-member error.
            /// </summary>
            protected override OraPrivilegeAction BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(this.privilegeAction, CopyTrackerToken);
                }
                try {
                    // The builder's comments are not passed here, unlike the other grant builders.
                    return OraEmit.Instance.PrivilegeAction(this.privilegeAction);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
		#region Factory
        private const long uniqueKey = 639276723779641555;
        
        private static NodeFactory factory;

        /// <summary>
        /// The name that this AST node uses to designate itself.
        /// </summary>
        public const string NodeName = "PrivilegeAction";
		#endregion
    }
}
