using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{	
	/// <summary>
	/// A node that represents a AtName.
	/// </summary>
	public class SfAtName : SqlName, ISfAst
	{		
        /// <summary>
        /// The name kept in <see cref="Name"/> Slot.
        /// </summary>
        public readonly SqlIdent Name;
		
		/// <summary>
		/// The AST name.
		/// </summary>
		public const string NodeName = "AtName";

        /// <summary>
        ///  A dumb member whose purpose is to ensure that the static constructor of <see cref="SfLanguageServices"/> runs before any instance of <see cref="SfAtName"/> is created.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// The node factory instance.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The serialization key.
        /// </summary>
        private const long uniqueKey = 639276724022966171L;

        /// <summary>
        /// Initializes the static members.
        /// </summary>
        static SfAtName()
        {
            // Reading this field forces the static constructor of SfLanguageServices to run first,
            // so the language services are set up before any SfAtName instance exists.
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Gets the name components of the scoped identifier.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<string> Names
        {
            get
            {
                // A single-part name, so it yields exactly one component: the identifier text,
                // with no qualifier.
                yield return Name.Text;
            }
        }

        /// <summary>
        /// Compose the identifier using the given <see cref="NameFormat"/>. For more information see <see cref="SqlName.GetName"/>.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            // Only the leaf part is ever available; any format without LeafName gets an empty
            // string rather than a qualified name.
            if (!format.HasFlag(NameFormat.Simple))
            {
                return "";
            }

            return Name.Text;
        }

        /// <summary>
        /// Valid constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfAtName(SqlIdent name)
            : this(MemberValidation(name) ? name : null, 0)
        {
        }

        /// <summary>
        /// Member validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlIdent name)
        {
            string errorMember = null;

            // Name is the only member, so this is the only null check; a null Name throws here
            // before any base constructor runs.
            if (name == null)
            {
                errorMember = "Name";
            }

            if (errorMember != null)
            {
                // The member name travels as the exception's parameter name, and Builder.BuildImpl
                // relies on catching this to report the missing member.
                throw new ArgumentNullException(errorMember, "SfAtName must not contain null members.");
            }

            // Always true when it returns, so the caller's conditional always passes the argument
            // through unchanged; the test exists only to run validation inside a constructor
            // initializer.
            return true;
        }
        
        /// <summary>
        /// This constructor only exists to avoid ambiguity when the first parameter is null. If validation was performed a null would be assigned callForward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfAtName(SqlIdent name, int __filler)
            : base(0)
        {
            // Touching InitToken in every constructor keeps the static-constructor ordering even
            // on paths that skip the validating constructors.
            _ = InitToken;
            Name = name;
        }

        /// <summary>
        /// Valid constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfAtName(SqlIdent name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name) ? name : null)
        {
        }
        
        /// <summary>
        /// This constructor only exists to avoid ambiguity when the first parameter is null. If validation was performed a null would be assigned callForward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfAtName(ref LocationInfo locationInfo, SqlIdent name)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Name = name;
        }
        
        /// <summary>
        /// Base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfAtName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Error path: Name stays null, so code reading Name must allow for error nodes.
            _ = InitToken;
        }
        #region Factory
        
        /// <summary>
        /// Error-valid constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502: Avoid excessive complexity.", Justification = "Too many members.")]
        [ExcludeFromCodeCoverage]
        protected internal SfAtName(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfAtName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Assignment constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfAtName(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Gets the type identifier for this node's AST type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.AtName; }
        }
        
        /// <summary>
        /// Gets the slot at the specified index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only slot, matching SlotCount of 1; any other index throws.
            if (index == 0)
            {
                return slot.Fill(Name);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// The number of slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        
        /// <summary>
        /// Gets the node factory instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000: Do not declare static members on generic types.", Justification = "Token required to prevent uninitialization.")]
        [ExcludeFromCodeCoverage]
        public static Factory<SfAtName, Builder> Factory
        {
            // Lazily created without locking; two threads racing here may each create a factory,
            // and the last assignment wins.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Strongly typed copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfAtName Copy(SqlIdent name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current Name, so Copy cannot be used to clear the name.
            var newNode = SfEmit.Instance.CreateAtName(name ?? Name);
            // Links the new node to this one for the optional tracker; the copy is built through
            // SfEmit rather than by a constructor call.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfAtName, Builder>
        {
            protected override SfAtName CreateErrorNode(ref LocationInfo location)
            {
                return new SfAtName(ref location);
            }

            protected override SfAtName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfAtName(text);
            }

            /// <summary>
            /// Creates an AST builder.
            /// </summary>
            public override Builder CreateBuilder(SfAtName node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Copy and replace        

        /// <summary>
        /// Copy and replace method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds with the replacer applied to the single child, so a replacement inside Name
            // produces a new SfAtName.
            return SfEmit.Instance.CreateAtName(ctx.Apply(Name));
        }

        #endregion
        #region ILanguageServices
        
        /// <summary>
        /// Gets the associated service provider.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SfLanguageServices.Instance;
            }
        }
        #endregion

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfAtName>
        {
            public override long Key
            {
                // Persisted identifier for this node type; changing it stops previously serialized
                // data from being read back as SfAtName.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfAtName node, SerializerContext ctx)
            {
                // Write order here must match the read order in CreateObject: one child, Name.
                ctx.Write(node.Name);
            }

            protected override SfAtName CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a null read from the stream is stored
                // without throwing.
                return new SfAtName((SqlIdent)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Build-capable class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfAtName>
        {
            /// <summary>
            /// The <see cref="Name"/> slot.
            /// </summary>
            private SqlIdent name;

            /// <summary>
            /// Default constructor.
            /// </summary>
            public Builder(SfAtName origin = null)
                : base(origin)
            {
                // Starts from the origin's Name so that a builder made from a node only changes
                // the members that are set explicitly.
                if (origin != null)
                {
                    name = origin.Name;
                }
            }
            public override int TypeId
            {
                get { return SfConstants.AtName; }
            }             
            /// <summary>
            /// <see cref="Name"/> property.
            /// </summary>
            public SqlIdent Name
            {
                get { return name; }
                set
                {
                    // Null is rejected only when there is no origin; with an origin, a null name
                    // makes Copy fall back to the origin's Name.
                    if (Origin == null && value == null)
                    {
						throw new ArgumentNullException("value", "Name value can't be null.");
                    }

					name = value;
                    SetModified();
                }
            }

            /// <summary>
            /// If the provided node is compound, creates a copy of it using the specified members. Otherwise a normal creation is performed using the specified members.
            /// </summary>
            protected override SfAtName BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the result is a tracked copy; a null name keeps the origin's
                    // value.
                    return Origin.Copy(name, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a null name throws ArgumentNullException from validation,
                    // which is rewrapped below as a missing-member error.
                    return SfEmit.Instance.AtName(name);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
             }
         }
    }    
}
