/*
 * Represents the syntax-tree node that holds one of three alternatives for a view (an XML type
 * clause, an object view clause or a constraint sequence) as a single required Choice. The
 * constructors check that the chosen value is not null, except the __filler overload that the
 * serializer calls. That one child is slot 0 and is the only thing the serializer writes and
 * reads. The nested Builder keeps either the Choice itself or a ChoiceBuilder made on demand.
 * BuildImpl turns that into a copy of an origin node through Copy, or into a new node through
 * OraEmit.Instance.
 */
#pragma warning disable 1591, 0108, 0114, 0219, 0162

namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

    /// <summary>
    /// Class <c>OraViewXmlObjectOrConstraints</c> that represents a node in the Ora AST.
    /// </summary>
    public class OraViewXmlObjectOrConstraints : OraCompound
    {
        /// <summary>
        /// Required: MemberValidation rejects a Choice whose Value is null, so nodes made through
        /// the validating constructors have a chosen alternative.
        /// </summary>
        public readonly Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> XmlObjectOrConstraint;
        public const string NodeName = "ViewXmlObjectOrConstraints";

        #region Predefined node factory
        private static NodeFactory factory;
        #endregion

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779106421L;
        #region Constructors and validation logic
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> @xmlObjectOrConstraint) { 
            
            string errorString = null ; 
            if (Object.ReferenceEquals(@xmlObjectOrConstraint.Value, null)) errorString = errorString == null ? "XmlObjectOrConstraint" : errorString + ", XmlObjectOrConstraint" ; 
            if (errorString != null)
                throw new System.ArgumentNullException (errorString, "OraViewXmlObjectOrConstraints must not contain null members.") ; 
            return true ; 
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraViewXmlObjectOrConstraints(Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> @xmlObjectOrConstraint) : this(MemberValidation(@xmlObjectOrConstraint) ? @xmlObjectOrConstraint : default, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraViewXmlObjectOrConstraints(Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> @xmlObjectOrConstraint, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@xmlObjectOrConstraint) ? @xmlObjectOrConstraint : default) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraViewXmlObjectOrConstraints(Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> @xmlObjectOrConstraint, int __filler)

            :
            base(0)
        {
            this.XmlObjectOrConstraint = @xmlObjectOrConstraint;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraViewXmlObjectOrConstraints(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> @xmlObjectOrConstraint)

            :
            base(ref locationInfo, false)
        {
            this.XmlObjectOrConstraint = @xmlObjectOrConstraint;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraViewXmlObjectOrConstraints(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraViewXmlObjectOrConstraints(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraViewXmlObjectOrConstraints(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraViewXmlObjectOrConstraints(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Protected members
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType {  get { return OraConstants.ViewXmlObjectOrConstraints; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return this.XmlObjectOrConstraint.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Public members

        #region Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraViewXmlObjectOrConstraints, OraViewXmlObjectOrConstraints.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion
        #region Copy
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraViewXmlObjectOrConstraints Copy(Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> @xmlObjectOrConstraint = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var _rn_ = OraEmit.Instance.CreateViewXmlObjectOrConstraints((xmlObjectOrConstraint.Kind == 0 ? this.XmlObjectOrConstraint : xmlObjectOrConstraint));
            base.TrackCopy(_rn_, trackerTokenSource);
            return _rn_;
        }
        #endregion
        #region Replace
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to the single choice and builds the result through
            // OraEmit.
            return OraEmit.Instance.CreateViewXmlObjectOrConstraints(ctx.Apply(this.XmlObjectOrConstraint));
        }
        #endregion

        #endregion

        #region Factory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraViewXmlObjectOrConstraints, OraViewXmlObjectOrConstraints.Builder>
        {
            protected override OraViewXmlObjectOrConstraints CreateErrorNode(ref LocationInfo location)
            {
                return new OraViewXmlObjectOrConstraints(ref location);
            }

            protected override OraViewXmlObjectOrConstraints CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraViewXmlObjectOrConstraints(text);
            }

            public override OraViewXmlObjectOrConstraints.Builder CreateBuilder(OraViewXmlObjectOrConstraints node)
            {
                return new OraViewXmlObjectOrConstraints.Builder(node);
            }
        }
        #endregion

        #region Serialization
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraViewXmlObjectOrConstraints>
        {
            public override long Key { get { return OraViewXmlObjectOrConstraints.uniqueKey; } }

            protected override void WriteChildren(OraViewXmlObjectOrConstraints node, SerializerContext ctx)
            {
                // Writes only the choice; CreateObject reads it back from the same position.
                node.XmlObjectOrConstraint.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the __filler constructor, so a deserialised node does not pass through
            /// MemberValidation.
            /// </summary>
            protected override OraViewXmlObjectOrConstraints CreateObject(SerializerContext ctx)
            {
                return new OraViewXmlObjectOrConstraints(Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence>.Read(ctx), 0);
            }
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraViewXmlObjectOrConstraints>
        {
            private Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> xmlObjectOrConstraint;
            private Zenletia.Common.AST.ChoiceBuilder<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> xmlObjectOrConstraintBuilder;
            /// <summary>
            /// From an origin, the whole Choice is taken over, whichever alternative it holds.
            /// </summary>
            public Builder(OraViewXmlObjectOrConstraints origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.xmlObjectOrConstraint = origin.XmlObjectOrConstraint;
                }
            }
            
            public override int TypeId { get { return OraConstants.ViewXmlObjectOrConstraints; } }

            public Zenletia.Common.AST.ChoiceBuilder<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> XmlObjectOrConstraintBuilder
            {
                get
                {
                    // Made on first read from the current choice and cached. Setting
                    // XmlObjectOrConstraint clears the cache, so the next read starts from the new
                    // value.
                    return this.xmlObjectOrConstraintBuilder ??
                       (this.xmlObjectOrConstraintBuilder = CreateChoiceBuilder(this.xmlObjectOrConstraint));
                }
            }

            public Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> XmlObjectOrConstraint
            {
                get
                {
                    return this.xmlObjectOrConstraint;
                  
           }
                // Null values are refused only when the builder has no origin; with an origin, a
                // Choice with a null Value is accepted. Each set marks the builder modified and
                // drops the ChoiceBuilder, so an outdated ChoiceBuilder cannot override the new
                // value in BuildImpl.
                set
                {
                    if (this.Origin == null)
                        if (ReferenceEquals(value.Value, null))
                            throw new System.ArgumentNullException("value", "XmlObjectOrConstraint value can't be null.");
                    this.xmlObjectOrConstraint = value;
                    this.SetModified();
                    xmlObjectOrConstraintBuilder = null;
                }
            }

            /// <summary>
            /// If a ChoiceBuilder exists, its result is built and also written back into
            /// xmlObjectOrConstraint; otherwise the stored Choice is used. With an origin, the
            /// result goes through Copy, where a Choice of Kind 0 keeps the origin's alternative.
            /// </summary>
            protected override OraViewXmlObjectOrConstraints BuildImpl()
            {
                if (base.Origin != null)
                {
                    OraViewXmlObjectOrConstraints origin = base.Origin;
                    Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> tempchoice = (xmlObjectOrConstraintBuilder != null ? this.xmlObjectOrConstraint = xmlObjectOrConstraintBuilder.Build() : xmlObjectOrConstraint);
                    return origin.Copy(tempchoice, base.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, OraEmit creates the node, and an ArgumentNullException
                    // for a null choice is turned into a missing-member exception.
                    var instance = OraEmit.Instance;
                    Zenletia.Common.AST.Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> tempchoice = (xmlObjectOrConstraintBuilder != null ? this.xmlObjectOrConstraint = xmlObjectOrConstraintBuilder.Build() : xmlObjectOrConstraint);
                    return instance.ViewXmlObjectOrConstraints(tempchoice);
                }
                catch (ArgumentNullException missingEx)
                {
                    throw GetMissingMemberException(missingEx);
                }
            }
        }
    }
}
