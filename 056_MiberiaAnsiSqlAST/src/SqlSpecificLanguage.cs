/*
 * An immutable AST node with exactly one child, a language-name keyword, plus the machinery to
 * traverse, copy, replace, serialize and edit it. The public creation paths check that the keyword
 * is non-null and then hand it to protected constructors that store it without checking. The error
 * constructors never assign Language, so error nodes carry a null keyword. Builder edits go
 * through Copy when the builder has an origin, or through SqlEmit when it does not. The nested
 * Serializer writes the single child and reads it back into the unchecked constructor.
 */
#pragma warning disable CS0165
#pragma warning disable CS0162
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a SqlSpecificLanguage in the AST tree.
    /// </summary>
    /// <remarks>
    /// This class is immutable. Once created, you cannot modify 
    /// any of its properties.
    /// </remarks>    
    public class SqlSpecificLanguage : SqlLanguageName
    {
        /// <summary>
        /// The <see cref="SqlLanguageNameKeyword"/> Language.
        /// </summary>
        public readonly SqlLanguageNameKeyword Language;
        ///<summary>
        /// The name of the rule that generated this node.
        ///</summary>
        public new const string NodeName = "SpecificLanguage";
        /// <summary>
        /// The conditional only runs MemberValidation inside the constructor chain; it either
        /// throws or yields true, so the keyword passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSpecificLanguage(SqlLanguageNameKeyword language):this(MemberValidation(language)?language:default(SqlLanguageNameKeyword),0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlLanguageNameKeyword language)
        {
            // Produces the name of the null member, or null when none is null; with a single
            // member the result is either "Language" or null.
            var param = 
            
            (language == null) ? "Language" :    null;
            if (param != null) throw new ArgumentNullException(param, $"SqlSpecificLanguage must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int only tells this constructor apart from the checking one with the same
        /// keyword parameter. The serializer calls it, so deserialized keywords skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSpecificLanguage(SqlLanguageNameKeyword language,int __filler):base(0)
        {
            this.Language = language;
        }        
        [ExcludeFromCodeCoverage]
        internal SqlSpecificLanguage(SqlLanguageNameKeyword language, ref LocationInfo locationInfo):this(ref locationInfo,MemberValidation(language)?language:default(SqlLanguageNameKeyword))
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlSpecificLanguage(ref LocationInfo locationInfo,SqlLanguageNameKeyword language):base(ref locationInfo, false)
        {
            this.Language = language;
        }
        /// <summary>
        /// Error constructors assign no Language, so the keyword stays null on these nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSpecificLanguage(ref LocationInfo locationInfo, bool isError): 
            base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal SqlSpecificLanguage(Sequence<PlainAtom> text): 
            base(text)
        {}
        /// <summary>
        /// Passes isError as true. NodeFactory uses this constructor for error nodes created at a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSpecificLanguage(ref LocationInfo locationInfo): 
            base(
                ref locationInfo, true)
        {}
        [ExcludeFromCodeCoverage]
        protected SqlSpecificLanguage(PlainAtom node): base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get => SqlConstants.SpecificLanguage; }

        /// <summary>
        /// Index 0 is the only slot, matching SlotCount of 1; every other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Language);
                            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 1; }
        
        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<SqlSpecificLanguage, Builder>
        {
            protected override SqlSpecificLanguage CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSpecificLanguage(ref location);
            }
            protected override SqlSpecificLanguage CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSpecificLanguage(text);
            }
            public override Builder CreateBuilder(SqlSpecificLanguage node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Backing field for Factory, created on first access and reused afterwards.
        /// </summary>
        private static SqlSpecificLanguage.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSpecificLanguage, Builder> Factory
        {
            get { 
                if (factory == null) factory = new NodeFactory();                 
                return factory;
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlSpecificLanguage Copy(SqlLanguageNameKeyword language = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current Language, so Copy() with no arguments builds a
            // node around the same keyword. TrackCopy then records the new node through the given
            // token source.
            SqlSpecificLanguage copy = SqlEmit.Instance.CreateSpecificLanguage(language ?? this.Language);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from whatever ctx.Apply returns for the child.
            return SqlEmit.Instance.CreateSpecificLanguage(ctx.Apply(this.Language));
        }
        
        /// <summary>
        /// Returned as the serializer's Key, which identifies this node type among the exported
        /// ISerializerDelegate parts.
        /// </summary>
        private const long uniqueKey = 639276723486300699L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSpecificLanguage>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlSpecificLanguage node, SerializerContext ctx)
            {
                ctx.Write(node.Language);
            }

            protected override SqlSpecificLanguage CreateObject(SerializerContext ctx)
            {
                // Reads the single child in the order WriteChildren wrote it, then calls the
                // unchecked constructor.
                return new SqlSpecificLanguage(
                    (SqlLanguageNameKeyword)ctx.Read(),0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSpecificLanguage>
        {
             private SqlLanguageNameKeyword language;
                
            /// <summary>
            /// With an origin, the builder starts from the origin's Language; without one, language
            /// stays null until it is set.
            /// </summary>
            public Builder(SqlSpecificLanguage origin = null):base(origin)
            {
                if (origin != null)
                {
                    this.language = origin.Language;
                }
            }

            public override int TypeId
            {
                get { 
                    return SqlConstants.SpecificLanguage; 
                }
            }

            public SqlLanguageNameKeyword Language
            {
                get
                {
                    return this.language;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null value
                    // is accepted, and BuildImpl's call to Copy then falls back to the origin's
                    // Language.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), $"Language value can't be null.");
                    }
                    this.language = value;
                    SetModified();
                }
            }

            protected override SqlSpecificLanguage BuildImpl()
            {
                // Building from an origin goes through Copy with CopyTrackerToken, so the result
                // is tracked as a copy of that origin.
                if (Origin != null)
                {
                    return Origin.Copy(
                        language, CopyTrackerToken);
                }
                // Any ArgumentNullException raised while creating a node without an origin is
                // rethrown through GetMissingMemberException.
                try
                {
                    return SqlEmit.Instance.SpecificLanguage(language);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
