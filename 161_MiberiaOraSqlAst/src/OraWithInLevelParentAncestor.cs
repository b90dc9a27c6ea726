/*
 * Holds the within clause AST node: a keyword followed by a Choice that carries either a
 * level/parent keyword or an ancestor-at-level node, exposed as two slots. Internal constructors
 * reject a null keyword or an empty choice before storing them, while the serializer bypasses that
 * check. Copy, Replace and the Builder create new nodes through OraEmit. The Builder edits only
 * the choice, either directly or through a lazily created ChoiceBuilder whose result is written
 * back when building.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents the 'WithInLevelParentAncestor' node type.
    /// </summary>
    [AdtNode("Miberia.Ora.Sql.AST.OraWithInLevelParentAncestor", EmitCategory = NodeCategory.Compound)]
    public partial class OraWithInLevelParentAncestor : OraCompound
    {
        /// <summary>
        /// The name of the 'WithInLevelParentAncestor' AST node type.
        /// </summary>
        public const string NodeName = "WithInLevelParentAncestor";

        /// <summary>
        /// MemberValidation throws or returns true inside the initializer, so within is forwarded
        /// unchanged and the three-argument constructor stores both members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        internal OraWithInLevelParentAncestor(SqlKeyword within, Choice<OraLevelParentKeyword, OraAncestorAtLevel> withValue)
            : this(MemberValidation(within, withValue) ? within : null, withValue, 0)
        {
        }

        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword within, Choice<OraLevelParentKeyword, OraAncestorAtLevel> withValue)
        {
            // The choice is tested by its Value, so a Choice holding neither alternative fails as
            // WithValue; within is checked first and wins if both are missing.
            var argumentName = within is null? "Within"
                : withValue.Value is null? "WithValue"
                : null;
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "OraWithInLevelParentAncestor must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// Unchecked storing constructor; the int parameter only separates it from the validating
        /// overload and is what the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        protected OraWithInLevelParentAncestor(SqlKeyword within, Choice<OraLevelParentKeyword, OraAncestorAtLevel> withValue, int __filler)
            : base(0)
        {
            
            
            this.Within = within;
            this.WithValue = withValue;
        }

        /// <summary>
        /// Validating overload that also records source location, passed by reference down to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        internal OraWithInLevelParentAncestor(SqlKeyword within, Choice<OraLevelParentKeyword, OraAncestorAtLevel> withValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(within, withValue) ? within : null, withValue)
        {
        }

        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        protected OraWithInLevelParentAncestor(ref LocationInfo locationInfo, SqlKeyword within, Choice<OraLevelParentKeyword, OraAncestorAtLevel> withValue)
            : base(ref locationInfo, false)
        {
            
            
            this.Within = within;
            this.WithValue = withValue;
        }

        /// <summary>
        /// No children are set by this and the following constructors; the text and location-only
        /// ones back NodeFactory's error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        protected OraWithInLevelParentAncestor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
            
        }

        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        protected internal OraWithInLevelParentAncestor(Sequence<PlainAtom> text)
            : base(text)
        {
            
            
        }

        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        protected internal OraWithInLevelParentAncestor(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            
            
        }

        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        protected OraWithInLevelParentAncestor(PlainAtom node)
            : base(node)
        {
            
            
        }

        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        protected override int AstType => OraConstants.WithInLevelParentAncestor;
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Within);
                // The Choice fills the slot itself with whichever alternative it holds, while
                // index 0 uses the plain keyword fill; indices other than 0 and 1 throw.
                case 1: return WithValue.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        protected override int SlotCount => 2;
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        /// <summary>
        /// Gets a node factory for the 'WithInLevelParentAncestor' Ask node type.
        /// </summary>
        public static Factory<OraWithInLevelParentAncestor, Builder> Factory
        {
            // Lazily creates the NodeFactory once and reuses it.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Creates a copy of this 'WithInLevelParentAncestor' node, 
        /// replacing the given property values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        public OraWithInLevelParentAncestor Copy(
            Choice<OraLevelParentKeyword, OraAncestorAtLevel> withValue = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // An omitted or empty argument (Kind None) keeps the current choice, while passing
            // either alternative replaces it; Within is always kept.
            var copy = OraEmit.Instance.CreateWithInLevelParentAncestor(Within, (withValue.Kind == ChoiceKind.None) ? WithValue : withValue);
            // Hands the copy and optional token source to TrackCopy.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        protected override Compound Replace(ReplacerContext ctx) 
        {
            // Both members pass through ctx.Apply, including the keyword that Copy never changes.
            return OraEmit.Instance.CreateWithInLevelParentAncestor(ctx.Apply(Within), ctx.Apply(WithValue));
        }

        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraWithInLevelParentAncestor, Builder>
        {
            /// <summary>
            /// Error nodes are built through the location-only or text constructors, leaving both
            /// members unset.
            /// </summary>
            protected override OraWithInLevelParentAncestor CreateErrorNode(ref LocationInfo location)
            {
                return new OraWithInLevelParentAncestor(ref location);
            }

            protected override OraWithInLevelParentAncestor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraWithInLevelParentAncestor(text);
            }
            
            public override Builder CreateBuilder(OraWithInLevelParentAncestor node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
        internal class Serializer : CompoundSerializer<OraWithInLevelParentAncestor>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraWithInLevelParentAncestor node, SerializerContext ctx)
            {
                ctx.Write(node.Within);
                // The Choice writes itself, so CreateObject must read it with Choice.Read right
                // after the keyword, in the same order.
                node.WithValue.Serialize(ctx);
            }
            
            protected override OraWithInLevelParentAncestor CreateObject(SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so deserialized members are not
                // null-checked.
                return new OraWithInLevelParentAncestor((SqlKeyword) ctx.Read(), Choice<OraLevelParentKeyword,OraAncestorAtLevel>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Serializer key for this node type; it differs from the share-of node's constant.
        /// </summary>
        private const long uniqueKey = 639276723780138456L;

        /// <summary>
        /// Represents the builder of the 'WithInLevelParentAncestor' node type
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraWithInLevelParentAncestor>
        {
            // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
            public Builder(OraWithInLevelParentAncestor origin = null) : base(origin)
            {
                if (origin != null)
                {
                    
                    // Only the choice is copied; the builder has no field for the keyword.
                    withValue = origin.WithValue;
                }
            }
            // Database = "Oracle" ; Element = "with_in_level_parent_ancestor" ; Version = "21.0"
            public override int TypeId => OraConstants.WithInLevelParentAncestor;

            private Choice<OraLevelParentKeyword, OraAncestorAtLevel> withValue;
            private ChoiceBuilder<OraLevelParentKeyword, OraAncestorAtLevel> withValueBuilder;
            /// <summary>
            /// Created on first access from the current withValue; once it exists, BuildImpl builds
            /// it and ignores the plain withValue field.
            /// </summary>
            public ChoiceBuilder<OraLevelParentKeyword, OraAncestorAtLevel> WithValueBuilder => withValueBuilder ?? (withValueBuilder = CreateChoiceBuilder(withValue));
            
            public Choice<OraLevelParentKeyword, OraAncestorAtLevel> WithValue 
            { 
                get { return withValue; }
                set 
                {
                    // An empty choice is rejected only when there is no origin; when building from
                    // an origin, Copy keeps the origin's choice if the assigned one has Kind None.
                    if (Origin is null && value.Value is null) throw new ArgumentNullException(nameof(value), $"{nameof(WithValue)} value can't be null.");
                    this.withValue = value;
                    SetModified();
                    // Dropping the ChoiceBuilder makes BuildImpl use the value just assigned, and
                    // a later WithValueBuilder access starts again from it.
                    withValueBuilder = null;
                }
            }
            
            protected override OraWithInLevelParentAncestor BuildImpl()
            {
                if (Origin != null)
                {
                    // If a ChoiceBuilder was created, its result is stored back into withValue
                    // before use, so repeated builds and later reads of WithValue see the same
                    // choice.
                    return Origin.Copy(
                        withValueBuilder != null ? (withValue = WithValueBuilder.Build()) : withValue,
                        CopyTrackerToken);
                }
                try
                {
                    // Without an origin the same choice selection applies; an empty choice
                    // surfaces from the emitter as ArgumentNullException and is rethrown as the
                    // missing-member exception.
                    return OraEmit.Instance.WithInLevelParentAncestor(
                        withValueBuilder != null ? (withValue = WithValueBuilder.Build()) : withValue,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
