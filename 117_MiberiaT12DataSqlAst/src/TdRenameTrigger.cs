/*
 * Syntax-tree node for a trigger rename statement, holding five read-only children: two leading
 * keywords, the old name, a linking keyword and the new name. Validating constructors reject null
 * children, while protected overloads skip the check for the serializer and for error nodes.
 * GetSlot, the serializer and Replace all walk the children in one fixed order, so that order must
 * stay the same in each of them. New nodes come from TdEmit, from Copy with selective overrides,
 * or from the nested Builder, which either copies an origin node or emits a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;


namespace Miberia.T12Data.Sql.Ast {
    [ CategoryAttribute("DDL", true, false) ] [ GrammarElementAttribute("RENAME TRIGGER", true, false) ] public class TdRenameTrigger : SqlDataDefinitionLanguage, IT12DataAst {
        public const string NodeName = "RenameTrigger";

        public String CodeUnitCategory { get { return "TRIGGER"; } }

        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken and read by every
        /// constructor path, so TdLanguageServices is initialized before the first node of this
        /// class exists.
        /// </summary>
        private static readonly global::Zenletia.Common.Nil InitToken;

        
        public ElementKind GetElementKind() { return ElementKind.RenameTrigger; }

        
        /// <summary>
        /// The five children are set only in constructors, and their declaration order matches slot
        /// indices 0 to 4.
        /// </summary>
        public readonly SqlKeyword Rename;

        
        public readonly SqlKeyword Trigger;

        
        public readonly SqlName OldName;

        
        public readonly TdAsOrToKeyword Aas;

        
        public readonly SqlName NewName;

        /// <summary>
        /// MemberValidation runs while the chained arguments are evaluated, so it throws before any
        /// field is set; it returns true, so the ternary always forwards rename itself.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        internal TdRenameTrigger(SqlKeyword rename, SqlKeyword trigger, SqlName oldName, TdAsOrToKeyword aas, SqlName newName)
          : this(MemberValidation(rename, trigger, oldName, aas, newName) ? rename : null, trigger, oldName, aas, newName, 0) {
        }

        /// <summary>
        /// Only the first null child in declaration order is reported; with trigger and newName
        /// both null, the parameter name is "Trigger".
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        private static bool MemberValidation(SqlKeyword rename, SqlKeyword trigger, SqlName oldName, TdAsOrToKeyword aas, SqlName newName) {
            string error_str = rename == null ? "Rename" : trigger == null ? "Trigger" : oldName == null ? "OldName" : aas == null ? "Aas" : newName == null ? "NewName" : null;
            if (error_str != null) throw new ArgumentNullException(error_str, "TdRenameTrigger must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the validating one with the same five
        /// node parameters; it assigns children unchecked, and the serializer calls it with 0.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        protected TdRenameTrigger(SqlKeyword rename, SqlKeyword trigger, SqlName oldName, TdAsOrToKeyword aas, SqlName newName, int __filler)
          : base(0) {
            _ = InitToken;
            Rename = rename;
            Trigger = trigger;
            OldName = oldName;
            Aas = aas;
            NewName = newName;
            return;
        }

        [ ExcludeFromCodeCoverage ]
        internal TdRenameTrigger(SqlKeyword rename, SqlKeyword trigger, SqlName oldName, TdAsOrToKeyword aas, SqlName newName, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(rename, trigger, oldName, aas, newName) ? rename : null, trigger, oldName, aas, newName) {
        }

        [ ExcludeFromCodeCoverage ]
        protected TdRenameTrigger(ref LocationInfo locationInfo, SqlKeyword rename, SqlKeyword trigger, SqlName oldName, TdAsOrToKeyword aas, SqlName newName)
          : base(ref locationInfo, false) {
            _ = InitToken;
            Rename = rename;
            Trigger = trigger;
            OldName = oldName;
            Aas = aas;
            NewName = newName;
            return;
        }

        /// <summary>
        /// Error-node constructors leave all five children null; the location-only overload below
        /// passes true as the error flag.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        protected TdRenameTrigger(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {
            _ = InitToken;
            return;
        }

        [ ExcludeFromCodeCoverage ]
        protected internal TdRenameTrigger(Sequence<PlainAtom> text)
          : base(text) {
            _ = InitToken;
            return;
        }

        [ ExcludeFromCodeCoverage ]
        protected internal TdRenameTrigger(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
            return;
        }

        [ ExcludeFromCodeCoverage ]
        protected TdRenameTrigger(PlainAtom node) : base(node) {
            _ = InitToken;
            return;
        }

        [ ExcludeFromCodeCoverage ]
        protected override Int32 AstType { get { return TdConstants.RenameTrigger; } }

        /// <summary>
        /// Maps indices 0 to 4 onto the children in declaration order, matching SlotCount 5; any
        /// other index, negative included, throws ArgumentException.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(Rename);
                case 1:
                    return slot.Fill(Trigger);
                case 2:
                    return slot.Fill(OldName);
                case 3:
                    return slot.Fill(Aas);
                case 4:
                    return slot.Fill(NewName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ ExcludeFromCodeCoverage ]
        protected override Int32 SlotCount { get { return 5; } }

        
        private static NodeFactory factory;

        [ ExcludeFromCodeCoverage ]
        public static Factory<TdRenameTrigger, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #region Factory class
        /// <summary>
        /// Supplies error nodes for both location and text failures, and builders seeded from an
        /// existing node.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        private class NodeFactory : Factory<TdRenameTrigger, Builder> {
            protected override TdRenameTrigger CreateErrorNode(ref LocationInfo location) {
                return new TdRenameTrigger(ref location);
            }

            
            protected override TdRenameTrigger CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdRenameTrigger(text);
            }

            
            public override Builder CreateBuilder(TdRenameTrigger node) {
                return new Builder(node);
            }
        }
        #endregion Factory class

        #region Serialization code
        #region Serializer class
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; WriteChildren and CreateObject must keep
        /// the same sequence, or read values would be cast to the wrong types.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        [ Export(typeof(ISerializerDelegate)) ] internal class Serializer : CompoundSerializer<TdRenameTrigger> {
            private const long uniqueKey = 639276723624366989;

            public override long Key { get { return uniqueKey; } }

            
            protected override void WriteChildren(TdRenameTrigger node, SerializerContext ctx) {
                ctx.Write(node.Rename);
                ctx.Write(node.Trigger);
                ctx.Write(node.OldName);
                ctx.Write(node.Aas);
                ctx.Write(node.NewName);
            }

            
            protected override TdRenameTrigger CreateObject(SerializerContext ctx) {
                // Uses the non-validating constructor, so null children read back are accepted as
                // they are.
                return new TdRenameTrigger((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (TdAsOrToKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }
        #endregion Serializer class
        #endregion Serialization code

        #region Copy code
        /// <summary>
        /// Rename and Trigger always come from this node; for the other three a null argument keeps
        /// the current child, so Copy(newName: n) keeps OldName and Aas and uses n. The result is
        /// registered through TrackCopy with the given token source.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        public TdRenameTrigger Copy(SqlName oldName = null, TdAsOrToKeyword aas = null, SqlName newName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            TdRenameTrigger copy = TdEmit.Instance.CreateRenameTrigger(Rename, Trigger, (oldName ?? OldName), (aas == null ? Aas : aas), (newName ?? NewName));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ ExcludeFromCodeCoverage ]
        protected override Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, passes every child, both keywords included, through the replacer
            // context.
            return TdEmit.Instance.CreateRenameTrigger(ctx.Apply(Rename), ctx.Apply(Trigger), ctx.Apply(OldName), ctx.Apply(Aas), ctx.Apply(NewName));
        }

        [ ExcludeFromCodeCoverage ]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        #endregion Copy code

        #region Builder code
        #region Builder class
        /// <summary>
        /// Only OldName, Aas and NewName are editable; the two leading keywords come from the
        /// origin when copying and are not passed when emitting from scratch.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        public class Builder : CompoundBuilder<TdRenameTrigger> {
            private Member<SqlName> oldName;

            
            /// <summary>
            /// Kept as a plain field rather than a Member, so Aas has no sub-builder or slot proxy
            /// and its setter calls SetModified itself.
            /// </summary>
            TdAsOrToKeyword aas;

            
            private Member<SqlName> newName;

            
            /// <summary>
            /// Seeding from an origin fills the three editable values, so getters report them
            /// before any edit.
            /// </summary>
            public Builder(TdRenameTrigger origin = null) : base(origin) {
                if (origin != null) {
                    oldName.Value = origin.OldName;
                    aas = origin.Aas;
                    newName.Value = origin.NewName;
                }
            }

            public override Int32 TypeId { get { return TdConstants.RenameTrigger; } }

            public SqlName OldName {
                get { return oldName.Value; }
                set { oldName.SetValue(value ?? throw new ArgumentNullException("value", "OldName value can't be null."), this); }
            }

            public TBuilder GetOldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref oldName);
            }

            public void SetOldNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                oldName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetOldNameSlot() {
                return CreateMemberProxy(this, (builder) => ref builder.oldName);
            }

            
            public TdAsOrToKeyword Aas {
                get {
                    return aas;
                }
                // Null is accepted only when there is an origin; BuildImpl then hands null to
                // Copy, which falls back to the origin's Aas. Without an origin, null throws here.
                set {
                    if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Aas value can't be null.");
                    aas = value; SetModified();
                }
            }

            public SqlName NewName {
                get { return newName.Value; }
                set { newName.SetValue(value ?? throw new ArgumentNullException("value", "NewName value can't be null."), this); }
            }

            public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref newName);
            }

            public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                newName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNewNameSlot() {
                return CreateMemberProxy(this, (builder) => ref builder.newName);
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy so the keywords and copy tracker
            /// token carry over; otherwise a new node is emitted with the builder's comments, and
            /// an ArgumentNullException is rethrown as the exception GetMissingMemberException
            /// returns.
            /// </summary>
            protected override TdRenameTrigger BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(oldName.GetValue(), aas, newName.GetValue(), CopyTrackerToken);
                }
                try {
                    return TdEmit.Instance.RenameTrigger(oldName.GetValue(), aas, newName.GetValue(), Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion Builder class
        #endregion Builder code


        static TdRenameTrigger() {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
