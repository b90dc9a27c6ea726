/*
 * Defines the syntax-tree node for an IGNORE_CHARS_AFTER_EOR field-definition item, whose only
 * child is one OraKeyword. Public construction is split into two steps: internal constructors
 * check for a null child and throw, then chain to protected constructors that only assign the
 * field. Copying, replacement, serialization and the Builder all create new nodes through
 * OraEmit.Instance or the unchecked constructor, never by changing an existing node. Tree walkers
 * read the child through GetSlot and SlotCount, which must stay in step with each other.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    #region Definition

    public class OraFieldDefinitionIgnoreChars : OraFieldDefinitionsItem
    {
        /// <summary>
        /// The single child, set only by constructors; it stays null on error nodes made from a
        /// location or from text.
        /// </summary>
        public readonly OraKeyword Ignore_chars_after_eor;
        /// <summary>
        /// Hides the base NodeName so this node type reports its own name.
        /// </summary>
        public new const string NodeName = "FieldDefinitionIgnoreChars";
        /// <summary>
        /// Calls MemberValidation inside the constructor-initializer argument so the null check
        /// runs before chaining; it either returns true or throws, so the null branch of the
        /// conditional is never used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionIgnoreChars(OraKeyword ignore_chars_after_eor)
            : this(MemberValidation(ignore_chars_after_eor) ? ignore_chars_after_eor : null, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword ignore_chars_after_eor) {
            // Holds the name of the offending member so one throw site can report it through
            // ArgumentNullException.ParamName.
            string memberName = null;
            if (ignore_chars_after_eor == null) {
                memberName = "Ignore_chars_after_eor";
            }
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "OraFieldDefinitionIgnoreChars must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The extra int only makes this signature differ from the validating constructor; callers
        /// such as the serializer use it to assign the child without any null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionIgnoreChars(OraKeyword ignore_chars_after_eor, int __filler) : base(0)
        {
            Ignore_chars_after_eor = ignore_chars_after_eor;
        }
        /// <summary>
        /// Does the same validation as the plain constructor but also records source-location
        /// information; the node it creates is not flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionIgnoreChars(OraKeyword ignore_chars_after_eor, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(ignore_chars_after_eor) ? ignore_chars_after_eor : null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionIgnoreChars(ref LocationInfo locationInfo, OraKeyword ignore_chars_after_eor) : base(ref locationInfo, false)
        {
            Ignore_chars_after_eor = ignore_chars_after_eor;
        }
        /// <summary>
        /// Lets subclasses choose the error flag themselves while leaving the child unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionIgnoreChars(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionIgnoreChars(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Makes an error node at a location with no child; the base receives true as its error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionIgnoreChars(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionIgnoreChars(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.FieldDefinitionIgnoreChars;
            }
        }
        /// <summary>
        /// Maps slot indexes to children for generic traversal; index 0 is the keyword and every
        /// other index throws, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Ignore_chars_after_eor);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        #endregion
        #region Factory
        /// <summary>
        /// Created on first access to Factory and then reused from this static field.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraFieldDefinitionIgnoreChars, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Supplies error nodes and builders for this type to generic parsing and editing code.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFieldDefinitionIgnoreChars, Builder>
        {
            protected override OraFieldDefinitionIgnoreChars CreateErrorNode(ref LocationInfo location)
            {
                return new OraFieldDefinitionIgnoreChars(ref location);
            }

            protected override OraFieldDefinitionIgnoreChars CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFieldDefinitionIgnoreChars(text);
            }
            public override Builder CreateBuilder(OraFieldDefinitionIgnoreChars node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Copy convenience method
        /// <summary>
        /// Builds a new node through OraEmit with the same keyword, then TrackCopy links the result
        /// to this node using the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFieldDefinitionIgnoreChars Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateFieldDefinitionIgnoreChars(Ignore_chars_after_eor);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes the child through the replacer context, so a replaced keyword ends up in a newly
        /// emitted node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateFieldDefinitionIgnoreChars(ctx.Apply(Ignore_chars_after_eor));
        }

        #endregion
#pragma warning disable SYSLIB0013//Generated code
        #region Serialization
        /// <summary>
        /// Written as Key to identify this node type in serialized data; changing it stops earlier
        /// serialized nodes from being matched to this serializer.
        /// </summary>
        const long uniqueKey = 639276723778527138L;
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraFieldDefinitionIgnoreChars>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes the single child; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(OraFieldDefinitionIgnoreChars node, SerializerContext ctx)
            {
                ctx.Write(node.Ignore_chars_after_eor);
            }
            protected override OraFieldDefinitionIgnoreChars CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node skips MemberValidation.
                return new OraFieldDefinitionIgnoreChars(((OraKeyword)(ctx.Read())), 0);
            }
        }

        #endregion
#pragma warning restore SYSLIB0013//Generated code
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFieldDefinitionIgnoreChars>
        {
            public Builder(OraFieldDefinitionIgnoreChars origin = null) : base(origin)
            {
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.FieldDefinitionIgnoreChars;
                }
            }
            /// <summary>
            /// With an origin, the build is a tracked copy of it. Without one, OraEmit is given
            /// only the Comments, because this builder has no setter for the keyword.
            /// </summary>
            protected override OraFieldDefinitionIgnoreChars BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.FieldDefinitionIgnoreChars(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-member failure from node creation into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
