/*
 * Defines two syntax-tree nodes for actions that follow an Oracle ALTER TABLE. The first holds an
 * enable/disable keyword plus the ALL and CONSTRAINTS keywords; the second wraps a single
 * enable/disable clause. Each node keeps its children in readonly fields and exposes them through
 * numbered slots. It is rebuilt, never changed in place, through Copy, Replace or its Builder, and
 * all of these create the new node through OraEmit.Instance. A MEF-exported Serializer writes the
 * children in slot order and reads them back in that order, and a lazily created NodeFactory
 * supplies error nodes and builders.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast{
    /// <summary>
    /// Post alter table action for enabling or disabling all constraints
    ///
    /// </summary>
        public class OraPostAlterTableAllConstraints : OraPostAlterTableActionItem {
        /// <summary>
        /// Gets the Enable | Disable keyword
        ///
        /// </summary>
        public readonly SqlEnableDisableKeyword EnableDisable;
        /// <summary>
        /// Gets the All keyword
        ///
        /// </summary>
        public readonly SqlKeyword All;
        /// <summary>
        /// Gets the Constraints keyword
        ///
        /// </summary>
        public readonly SqlKeyword Constraints;

        /// <summary>
        /// Grammar Name
        /// </summary>
        public const string NodeName = "PostAlterTableAllConstraints";

        /// <summary>
        /// Shared by all instances; it is created on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, which tags serialized data of this node type.
        /// </summary>
        private const long uniqueKey = 639276723778212806L;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so the null check happens
        /// before any field is assigned. The conditional always yields enableDisable, because
        /// MemberValidation either returns true or throws. The trailing 0 only selects the
        /// field-assigning overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraPostAlterTableAllConstraints(SqlEnableDisableKeyword enableDisable, SqlKeyword all, SqlKeyword constraints) : 
                this(MemberValidation(enableDisable, all, constraints)? enableDisable: null, all, constraints, 0) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlEnableDisableKeyword enableDisable, SqlKeyword all, SqlKeyword constraints) {
            // Reports the first null member in declaration order. For example, if both all and
            // constraints are null, the key is "All".
            var errorKey =
                   enableDisable is null? "EnableDisable":
                    all is null? "All":
                    constraints is null? "Constraints":
                null;

            // The member name becomes the exception's parameter name, which Builder.BuildImpl
            // passes to GetMissingMemberException.
            if (errorKey != null){
                throw new System.ArgumentNullException(errorKey, "OraPostAlterTableAllConstraints must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// This overload does no null check; the __filler argument exists only to tell it apart
        /// from the validating constructor. Serializer.CreateObject uses it to rebuild stored
        /// nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraPostAlterTableAllConstraints(SqlEnableDisableKeyword enableDisable, SqlKeyword all, SqlKeyword constraints, int __filler) : 
                base( 0) {
            EnableDisable = enableDisable;
            All = all;
            Constraints = constraints;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but it records source location and
        /// passes isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraPostAlterTableAllConstraints(SqlEnableDisableKeyword enableDisable, SqlKeyword all, SqlKeyword constraints, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(enableDisable, all, constraints)? enableDisable: null, all, constraints) {
        }

        /// <summary>
        /// This is the field-assigning target of the validating location constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraPostAlterTableAllConstraints(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisable, SqlKeyword all, SqlKeyword constraints) : 
                base(ref locationInfo, false) {
            EnableDisable = enableDisable;
            All = all;
            Constraints = constraints;
        }

        /// <summary>
        /// The members stay null here; the caller decides through isError whether the node is
        /// flagged as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraPostAlterTableAllConstraints(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text, and all three members stay
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraPostAlterTableAllConstraints(Sequence<PlainAtom> text) : 
                base(text) {
        }

        /// <summary>
        /// Passes isError true; NodeFactory uses it for error nodes that have only a location, and
        /// the members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraPostAlterTableAllConstraints(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }

        /// <summary>
        /// The members are left null; only the base receives the atom.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraPostAlterTableAllConstraints(PlainAtom node) : 
                base(node) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType {
            get{
                // The same constant is returned by Builder.TypeId, so a node and its builder
                // report the same type.
                return OraConstants.PostAlterTableAllConstraints;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            // The slot order 0 to 2 must match SlotCount and the order in
            // Serializer.WriteChildren. Any other index throws.
            switch(index)
            {
                case 0: return slot.Fill(EnableDisable);
                case 1: return slot.Fill(All);
                case 2: return slot.Fill(Constraints);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get{
                // This must equal the number of cases GetSlot accepts.
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<OraPostAlterTableAllConstraints, Builder> Factory {
            get{
                return factory ??
                    (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only EnableDisable can be overridden, and a null argument keeps the current keyword. All
        /// and Constraints are always reused from this node. TrackCopy links the result to this
        /// node using the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public OraPostAlterTableAllConstraints Copy(SqlEnableDisableKeyword enableDisable = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = 
                OraEmit.Instance.CreatePostAlterTableAllConstraints(enableDisable is null? EnableDisable: enableDisable, All, Constraints);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child is passed through the context in slot order, and a new node is emitted
            // from the results.
            return OraEmit.Instance.CreatePostAlterTableAllConstraints(ctx.Apply(EnableDisable), ctx.Apply(All), ctx.Apply(Constraints));
        }

        /// <summary>
        /// Error nodes come from the constructors that leave all members null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory:
                Factory<OraPostAlterTableAllConstraints, Builder> {
            protected override OraPostAlterTableAllConstraints CreateErrorNode(ref LocationInfo location) {
                return new OraPostAlterTableAllConstraints(ref location);
            }

            protected override OraPostAlterTableAllConstraints CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraPostAlterTableAllConstraints(text);
            }

            public override Builder CreateBuilder(OraPostAlterTableAllConstraints node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Provides serialization capabilities for OraPostAlterTableAllConstraints
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer:
                CompoundSerializer<OraPostAlterTableAllConstraints> {
            public override long Key {
                get{
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, or the casts there will
            /// fail or swap the keywords.
            /// </summary>
            protected override void WriteChildren(OraPostAlterTableAllConstraints node, SerializerContext ctx) {
                ctx.Write(node.EnableDisable);
                ctx.Write(node.All);
                ctx.Write(node.Constraints);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the three Read calls consume children in
            /// the order they were written. The __filler overload skips the null check.
            /// </summary>
            protected override OraPostAlterTableAllConstraints CreateObject(SerializerContext ctx) {
                return new OraPostAlterTableAllConstraints(
                    (SqlEnableDisableKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(), 0);
            }
        }

        ///<summary>
        ///Provides to the construction of OraPostAlterTableAllConstraints objects
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder:
                CompoundBuilder<OraPostAlterTableAllConstraints> {
            /// <summary>
            /// Only the enable/disable keyword is stored. The builder has no setters for the ALL
            /// and CONSTRAINTS keywords.
            /// </summary>
            private SqlEnableDisableKeyword enableDisable;

            public Builder(OraPostAlterTableAllConstraints origin = null):
                base(origin) {
                // With an origin, the builder starts from the origin's keyword, so reading
                // EnableDisable returns it before any change.
                if (origin != null){
                    enableDisable = origin.EnableDisable;
                }
            }

            public override int TypeId {
                get{
                    return OraConstants.PostAlterTableAllConstraints;
                }
            }

            ///<summary>
            /// Gets or sets the Enable | Disable keyword
            ///
            ///</summary>
            public SqlEnableDisableKeyword EnableDisable{
                get{
                    return enableDisable;
                }
                set{
                    // Null is accepted when an origin exists, because BuildImpl then calls Copy,
                    // which treats null as keeping the origin's keyword.
                    if (Origin == null && value == null) {
                        throw new System.ArgumentNullException("value", "EnableDisable value can't be null.");
                    }
                    enableDisable = value;
                    SetModified();
                }
            }
            protected override OraPostAlterTableAllConstraints BuildImpl() {
                // With an origin, the node is copied, and ALL and CONSTRAINTS come from the origin
                // unchanged.
                if (Origin != null) {
                    return Origin.Copy(
                        enableDisable: enableDisable,	trackerTokenSource: CopyTrackerToken);
                }

                // Without an origin, only the keyword and the collected comments are handed to the
                // emitter.
                try {
                    return OraEmit.Instance.PostAlterTableAllConstraints(
                        enableDisable: enableDisable,
                        comments: Comments);
                } catch (ArgumentNullException ex) {
                    // A null keyword surfaces as ArgumentNullException and is turned into the
                    // builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Post alter table action for managing constraints using enable or disable clause
    ///
    /// </summary>
        public class OraPostAlterTableEnableDisableClause:
            OraPostAlterTableActionItem {
        /// <summary>
        /// Gets the enable or disable clause
        ///
        /// </summary>
        public readonly OraEnableDisableClause EnableDisable;

        /// <summary>
        /// Grammar Name
        /// </summary>
        public const string NodeName = "PostAlterTableEnableDisableClause";

        /// <summary>
        /// Shared by all instances; it is created on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as this node's Serializer Key, and it is separate from the first node's key.
        /// </summary>
        private const long uniqueKey = 639276723778214573L;

        /// <summary>
        /// Validation runs before the field-assigning constructor; the conditional always yields
        /// enableDisable, because MemberValidation returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraPostAlterTableEnableDisableClause(OraEnableDisableClause enableDisable) : 
                this(MemberValidation(enableDisable)? enableDisable: null, 0) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(OraEnableDisableClause enableDisable) {
            // There is only one member to check, so the key is either "EnableDisable" or null.
            var errorKey =
                   enableDisable is null? "EnableDisable":
                null;

            if (errorKey != null){
                throw new System.ArgumentNullException(errorKey, "OraPostAlterTableEnableDisableClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// This overload does no null check; Serializer.CreateObject uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraPostAlterTableEnableDisableClause(OraEnableDisableClause enableDisable, int __filler) : 
                base( 0) {
            EnableDisable = enableDisable;
        }

        /// <summary>
        /// The null check runs, then the location is recorded with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraPostAlterTableEnableDisableClause(OraEnableDisableClause enableDisable, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(enableDisable)? enableDisable: null) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraPostAlterTableEnableDisableClause(ref LocationInfo locationInfo, OraEnableDisableClause enableDisable) : 
                base(ref locationInfo, false) {
            EnableDisable = enableDisable;
        }

        /// <summary>
        /// The member stays null; the caller chooses the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraPostAlterTableEnableDisableClause(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes built from raw text; EnableDisable stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraPostAlterTableEnableDisableClause(Sequence<PlainAtom> text) : 
                base(text) {
        }

        /// <summary>
        /// Passes isError true; NodeFactory uses it for location-only error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraPostAlterTableEnableDisableClause(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraPostAlterTableEnableDisableClause(PlainAtom node) : 
                base(node) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType {
            get{
                // Matches Builder.TypeId.
                return OraConstants.PostAlterTableEnableDisableClause;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot 0 is the only valid index, matching SlotCount 1 and the single Write in the
            // Serializer.
            switch(index)
            {
                case 0: return slot.Fill(EnableDisable);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get{
                return 1;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<OraPostAlterTableEnableDisableClause, Builder> Factory {
            get{
                return factory ??
                    (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Every override is forwarded to EnableDisable.Copy, and the copied clause is wrapped in a
        /// new node. The same token source goes to both the inner copy and TrackCopy, so the clause
        /// copy and the node copy are tracked together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public OraPostAlterTableEnableDisableClause Copy(SqlEnableDisableKeyword enableDisableKeyword = null, Option<OraValidateNoValidateKeyword>? validateNoValidate = null, Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> constraint = default, Option<OraUsingIndexClause>? usingIndex = null, Option<OraExceptionsClause>? exceptionsClause = null, bool? cascade = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = 
                OraEmit.Instance.CreatePostAlterTableEnableDisableClause(EnableDisable.Copy(enableDisableKeyword, validateNoValidate, constraint, usingIndex, exceptionsClause, cascade, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            // The context is applied to the one child, and a new wrapper node is emitted.
            return OraEmit.Instance.CreatePostAlterTableEnableDisableClause(ctx.Apply(EnableDisable));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory:
                Factory<OraPostAlterTableEnableDisableClause, Builder> {
            protected override OraPostAlterTableEnableDisableClause CreateErrorNode(ref LocationInfo location) {
                return new OraPostAlterTableEnableDisableClause(ref location);
            }

            protected override OraPostAlterTableEnableDisableClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraPostAlterTableEnableDisableClause(text);
            }

            public override Builder CreateBuilder(OraPostAlterTableEnableDisableClause node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Provides serialization capabilities for OraPostAlterTableEnableDisableClause
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer:
                CompoundSerializer<OraPostAlterTableEnableDisableClause> {
            public override long Key {
                get{
                    return uniqueKey;
                }
            }

            /// <summary>
            /// This writes the single child that CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(OraPostAlterTableEnableDisableClause node, SerializerContext ctx) {
                ctx.Write(node.EnableDisable);
            }

            protected override OraPostAlterTableEnableDisableClause CreateObject(SerializerContext ctx) {
                return new OraPostAlterTableEnableDisableClause(
                    (OraEnableDisableClause)ctx.Read(), 0);
            }
        }

        ///<summary>
        ///Provides to the construction of OraPostAlterTableEnableDisableClause objects
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder:
                CompoundBuilder<OraPostAlterTableEnableDisableClause> {
            /// <summary>
            /// Can hold either a finished clause or a child builder, as GetEnableDisableBuilder and
            /// SetEnableDisableBuilder use it. GetValue in BuildImpl resolves it.
            /// </summary>
            private Member<OraEnableDisableClause> enableDisable;

            public Builder(OraPostAlterTableEnableDisableClause origin = null):
                base(origin) {
                if (origin != null){
                    // Assigns the field directly instead of through the EnableDisable property, so
                    // the property's null check is bypassed.
                    enableDisable.Value = origin.EnableDisable;
                }
            }

            public override int TypeId {
                get{
                    return OraConstants.PostAlterTableEnableDisableClause;
                }
            }

            ///<summary>
            /// Gets or sets the enable or disable clause
            ///
            ///</summary>
            public OraEnableDisableClause EnableDisable{
                get{
                    return enableDisable.Value;
                }
                set{
                    // Null is always rejected here. Unlike the first builder, BuildImpl has no
                    // origin path that could supply a value.
                    enableDisable.SetValue(value  ?? throw new ArgumentNullException("value", "EnableDisable value can't be null."), this);
                }
            }
            ///<summary>
            /// Gets the Enable or disable clause builder
            ///
            ///</summary>
            public TBuilder GetEnableDisableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                        where TNode : OraEnableDisableClause
                        where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                // The field is passed by reference, so the returned builder is placed in this
                // builder's slot and later edits to it reach BuildImpl.
                return GetBuilder(factory, ref enableDisable);
            }

            ///<summary>
            /// Gets the Enable or disable clause builder
            ///
            ///</summary>
            public OraEnableDisableClause.Builder GetEnableDisableBuilder() {
                // Uses the clause type's default factory for the generic overload.
                return GetEnableDisableBuilder(OraEnableDisableClause.Factory);
            }

            ///<summary>
            /// Sets the enable or disable clause builder
            ///
            ///</summary>
            public void SetEnableDisableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraEnableDisableClause {
                // The child builder replaces whatever node or builder the slot held before.
                enableDisable.SetBuilder(builder, this);
            }
            ///<summary>
            /// Gets the reference to the enable or disable clause slot.
            /// It could be used to place the builder or the node directly on the slot.
            /// Useful for programatic construction or modification of the object.
            ///</summary>
            public MemberProxy<OraEnableDisableClause> GetEnableDisableSlot() {
                // The lambda returns a reference to the field, so the proxy reads and writes this
                // builder's slot in place.
                return CreateMemberProxy(this, m => ref m.enableDisable);
            }

            /// <summary>
            /// Always emits a new node, even when the builder was created from an origin. GetValue
            /// resolves a pending child builder into a clause first.
            /// </summary>
            protected override OraPostAlterTableEnableDisableClause BuildImpl() {
                try {
                    return OraEmit.Instance.PostAlterTableEnableDisableClause(
                        enableDisable: enableDisable.GetValue());
                } catch (ArgumentNullException ex) {
                    // A missing clause is turned into the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
