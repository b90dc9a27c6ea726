/*
 * Syntax-tree node for the start of a trigger statement that opens with a REPLACE keyword; it
 * extends the shared trigger-start node, which holds the Trigger keyword and Name, and adds only
 * REPLACE in front of them. Validating constructors reject nulls, and protected overloads skip the
 * check for deserialization and error nodes. GetSlot and the serializer visit REPLACE, Trigger and
 * Name in that order. Copies go through CopyTriggerStart and Copy, where only the name can change,
 * and the nested Builder edits just that name.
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
    [ CategoryAttribute("DDL", true, false) ] [ GrammarElementAttribute("CREATE TRIGGER", true, false) ] public class TdReplaceTriggerStart : SqlTriggerStart, IT12DataAst {
        public const string NodeName = "ReplaceTriggerStart";

        /// <summary>
        /// Assigned by the static constructor from TdLanguageServices.InitToken and read by every
        /// constructor, so TdLanguageServices is initialized before the first instance exists.
        /// </summary>
        private static readonly global::Zenletia.Common.Nil InitToken;

        
        /// <summary>
        /// Unlike the base members it precedes, REPLACE is a public writable field; it is slot 0
        /// and the first value serialized.
        /// </summary>
        [ FirstAttribute ] public TdKeyword REPLACE;

        /// <summary>
        /// Validation runs while the chained arguments are evaluated, so a null throws before the
        /// base constructor receives Trigger and Name.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        internal TdReplaceTriggerStart(TdKeyword rEPLACE, SqlKeyword trigger, SqlName name)
          : this(MemberValidation(rEPLACE, trigger, name) ? rEPLACE : null, trigger, name, 0) {
        }

        /// <summary>
        /// Only the first null in the order REPLACE, Trigger, Name is reported; with all three null
        /// the parameter name is "REPLACE".
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        private static bool MemberValidation(TdKeyword rEPLACE, SqlKeyword trigger, SqlName name) {
            string error_str = rEPLACE == null ? "REPLACE" : trigger == null ? "Trigger" : name == null ? "Name" : null;
            if (error_str != null) throw new ArgumentNullException(error_str, "TdReplaceTriggerStart must not contain null members.");
            return true;
        }

        /// <summary>
        /// The dummy int separates this from the validating overload with the same node parameters;
        /// Trigger and Name go to the base unchecked, and only REPLACE is assigned here.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        protected TdReplaceTriggerStart(TdKeyword rEPLACE, SqlKeyword trigger, SqlName name, int __filler)
          : base(trigger, name, 0) {
            _ = InitToken;
            REPLACE = rEPLACE;
            return;
        }

        [ ExcludeFromCodeCoverage ]
        internal TdReplaceTriggerStart(TdKeyword rEPLACE, SqlKeyword trigger, SqlName name, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(rEPLACE, trigger, name) ? rEPLACE : null, trigger, name) {
        }

        [ ExcludeFromCodeCoverage ]
        protected TdReplaceTriggerStart(ref LocationInfo locationInfo, TdKeyword rEPLACE, SqlKeyword trigger, SqlName name)
          : base(ref locationInfo, trigger, name) {
            _ = InitToken;
            REPLACE = rEPLACE;
            return;
        }

        /// <summary>
        /// Error-node constructors leave REPLACE unset; the location-only overload passes true as
        /// the error flag.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        protected TdReplaceTriggerStart(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {
            _ = InitToken;
            return;
        }

        [ ExcludeFromCodeCoverage ]
        protected internal TdReplaceTriggerStart(Sequence<PlainAtom> text)
          : base(text) {
            _ = InitToken;
            return;
        }

        [ ExcludeFromCodeCoverage ]
        protected internal TdReplaceTriggerStart(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
            return;
        }

        [ ExcludeFromCodeCoverage ]
        protected TdReplaceTriggerStart(PlainAtom node) : base(node) {
            _ = InitToken;
            return;
        }

        [ ExcludeFromCodeCoverage ]
        protected override Int32 AstType { get { return TdConstants.ReplaceTriggerStart; } }

        /// <summary>
        /// Index 0 is this class's REPLACE, indices 1 and 2 are the inherited Trigger and Name,
        /// matching SlotCount 3; any other index throws ArgumentException.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(REPLACE);
                case 1:
                    return slot.Fill(Trigger);
                case 2:
                    return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ ExcludeFromCodeCoverage ]
        protected override Int32 SlotCount { get { return 3; } }

        
        private static NodeFactory factory;

        [ ExcludeFromCodeCoverage ]
        public static Factory<TdReplaceTriggerStart, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #region Factory class
        [ ExcludeFromCodeCoverage ]
        private class NodeFactory : Factory<TdReplaceTriggerStart, Builder> {
            protected override TdReplaceTriggerStart CreateErrorNode(ref LocationInfo location) {
                return new TdReplaceTriggerStart(ref location);
            }

            
            protected override TdReplaceTriggerStart CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdReplaceTriggerStart(text);
            }

            
            public override Builder CreateBuilder(TdReplaceTriggerStart node) {
                return new Builder(node);
            }
        }
        #endregion Factory class

        #region Serialization code
        #region Serializer class
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; WriteChildren and CreateObject share the
        /// order REPLACE, Trigger, Name, and reading uses the unchecked constructor.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        [ Export(typeof(ISerializerDelegate)) ] internal class Serializer : CompoundSerializer<TdReplaceTriggerStart> {
            private const long uniqueKey = 639276723624368262;

            public override long Key { get { return uniqueKey; } }

            
            protected override void WriteChildren(TdReplaceTriggerStart node, SerializerContext ctx) {
                ctx.Write(node.REPLACE);
                ctx.Write(node.Trigger);
                ctx.Write(node.Name);
            }

            
            protected override TdReplaceTriggerStart CreateObject(SerializerContext ctx) {
                return new TdReplaceTriggerStart((TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }
        #endregion Serializer class
        #endregion Serialization code

        #region Copy code
        /// <summary>
        /// Base-class copy hook; forwarding to Copy means a copy requested through the base type
        /// keeps REPLACE and is still this subclass.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        protected override SqlTriggerStart CopyTriggerStart(SqlName name, ICopyTrackerTokenSource trackerTokenSource) {
            return Copy(name, trackerTokenSource);
        }

        /// <summary>
        /// REPLACE and Trigger are always reused; a null name keeps the current Name. The copy is
        /// then registered through TrackCopy with the given token source.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        public TdReplaceTriggerStart Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            TdReplaceTriggerStart copy = TdEmit.Instance.CreateReplaceTriggerStart(REPLACE, Trigger, (name ?? Name));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, sends all three children, both keywords included, through the replacer
        /// context.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        protected override Compound Replace(ReplacerContext ctx) {
            return TdEmit.Instance.CreateReplaceTriggerStart(ctx.Apply(REPLACE), ctx.Apply(Trigger), ctx.Apply(Name));
        }

        [ ExcludeFromCodeCoverage ]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        #endregion Copy code

        #region Builder code
        #region Builder class
        /// <summary>
        /// Only Name is editable; REPLACE and Trigger come from the origin when copying and are not
        /// passed when emitting a new node.
        /// </summary>
        [ ExcludeFromCodeCoverage ]
        public class Builder : CompoundBuilder<TdReplaceTriggerStart> {
            private Member<SqlName> name;

            
            /// <summary>
            /// Seeding from an origin fills Name, so the getter reports it before any edit.
            /// </summary>
            public Builder(TdReplaceTriggerStart origin = null) : base(origin) {
                if (origin != null) {
                    name.Value = origin.Name;
                }
            }

            public override Int32 TypeId { get { return TdConstants.ReplaceTriggerStart; } }

            public SqlName Name {
                get { return name.Value; }
                // A null value is rejected by the throw expression before SetValue runs.
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot() {
                return CreateMemberProxy(this, (builder) => ref builder.name);
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy so the keywords and copy tracker
            /// token carry over; otherwise a new node is emitted with the builder's comments, and
            /// an ArgumentNullException is rethrown as the exception GetMissingMemberException
            /// returns.
            /// </summary>
            protected override TdReplaceTriggerStart BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }
                try {
                    return TdEmit.Instance.ReplaceTriggerStart(name.GetValue(), Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion Builder class
        #endregion Builder code


        static TdReplaceTriggerStart() {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
