/*
 * Models one name in a Python global statement as a syntax-tree node with an optional backslash
 * before it, the required PyName, and an optional backslash after it. Only the name is checked for
 * null on construction; the two backslashes are Option values that may be empty. GetSlot exposes
 * the three children in that order, and the Serializer writes and reads them in the same order.
 * Copy and the Builder describe each backslash as a nullable flag: null keeps the current value,
 * true puts in a backslash punctuator and false clears it. PyGlobalStat calls GetName on each of
 * these nodes to list the declared names.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    ///<summary>
    ///<code>
    ///GlobalStatName  
    ///   :\
    ///   ;  **EndNode
    ///   Name
    ///  \
    ///;
    ///</code>
    ///</summary>
    public class PyGlobalStatName : PyCompound
    {
        ///<summary>
        /// <code>\</code>
        ///</summary>
        public readonly Option<PyPunctuator> BackSlash1;

        ///<summary>
        /// <code>Name</code>
        ///</summary>
        public readonly PyName Name;

        ///<summary>
        /// <code>\</code>
        ///</summary>
        public readonly Option<PyPunctuator> BackSlash2;

        public override string GetName()
        {
            // Delegates to the PyName child, so a backslash on either side never changes the
            // reported name.
            return Name.GetName();
        }

        /// <summary>
        /// Backing field for Factory property, don't use it directly
        /// </summary>
        private static Factory508 factory = null;
        ///<summary>
        ///AST node name
        /// <code>GlobalStatName</code>
        ///</summary>
        public const string NodeName = "GlobalStatName";
        /// <summary>
        /// The nested Serializer exposes this as its Key, which ties stored data to this node type.
        /// </summary>
        private const Int64 uniqueKey = 638309936253379640L;

        /// <summary>
        /// Validation of not null members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(
                PyName name)
        {
            string member = null;
            // Only Name is checked; the backslash options are accepted as given, whether empty or
            // present.
            member = name == null? nameof(Name): null;
            if (member != null)
                throw new ArgumentNullException(member, $"{(nameof(PyGlobalStatName))} must not contain null members.");
            // Returns true only so that the constructor initializers can embed the check in a
            // conditional expression ahead of chaining.
            return true;
        }

        /// <summary>
        /// Initialize a new PyGlobalStatName instance with a filler value just to avoid collision with the built-in initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyGlobalStatName(Option<PyPunctuator> backSlash1, PyName name, Option<PyPunctuator> backSlash2) : this(MemberValidation(name) ? backSlash1 : default, name, backSlash2, 0) { }

        /// <summary>
        /// Located variant: it validates Name, then chains to the constructor that records the
        /// location and marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyGlobalStatName(Option<PyPunctuator> backSlash1, PyName name, Option<PyPunctuator> backSlash2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? backSlash1 : default, name, backSlash2) { }

        /// <summary>
        /// Field-assigning constructor with no location and no null check; both the validating
        /// constructor without a location and the Serializer end here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyGlobalStatName(
                Option<PyPunctuator> backSlash1
            , PyName name
            , Option<PyPunctuator> backSlash2
            , int __filler)
                : base(0)
        {
            this.BackSlash1 = backSlash1;
            this.Name = name;
            this.BackSlash2 = backSlash2;
        }

        /// <summary>
        /// Initialize a new PyGlobalStatName instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyGlobalStatName(
                ref LocationInfo locationInfo
            , Option<PyPunctuator> backSlash1
            , PyName name
            , Option<PyPunctuator> backSlash2)
                : base(ref locationInfo, false)
        {
            // Same three assignments as the filler constructor, but here the base receives the
            // location and false.
            this.BackSlash1 = backSlash1;
            this.Name = name;
            this.BackSlash2 = backSlash2;
        }
        
        ///<summary>
        /// Initialize a new PyGlobalStatName instance marking it as an error.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyGlobalStatName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    
        ///<summary>
        /// Initialize a new list node.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyGlobalStatName(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        ///<summary>
        /// Initialize a new PyGlobalStatName instance.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyGlobalStatName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        ///<summary>
        /// Overloaded constructor for PyGlobalStatName because ErrorNodeWithDafaultValue exists.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyGlobalStatName(PlainAtom node)
            : base(node)
        {
        }
    
        ///<summary>
        ///Diagnostic name
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        { 
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                // The Builder's TypeId returns the same constant, so a node and its builder report
                // one type code.
                return PyConstants.GlobalStatName;
            }
        }

        ///<summary>
        /// Returns child at specific index.
        /// <param name="slot">Contains ref the found node.</param>
        /// <param name="index">Index to search for the slot.</param>
        /// <throws>ArgumentException</throws>
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The optional members fill the slot through their own Fill, while the required Name
            // goes through slot.Fill.
            if (index == 0)
                return BackSlash1.Fill(ref slot);
            if (index == 1)
                return slot.Fill(Name);
            // Slot 2 is the trailing backslash; any index outside 0 to 2 throws.
            if (index == 2)
                return BackSlash2.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }
        
        ///<summary>
        /// Returns children count.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        { 
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                // Three children, matching the indexes GetSlot accepts.
                return 3;
            }
        }

        ///<summary>
        /// AST Factory.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<PyGlobalStatName, Builder> Factory 
        {
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                // Creates the factory on first access and reuses it through the backing field
                // afterwards.
                return factory ?? (factory = new Factory508());
            }
        }

        ///<summary>
        /// Clones instance, modifying just indicated nodes.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public PyGlobalStatName Copy(
                   bool? backSlash1 = default
                 , PyName name = default
                 , bool? backSlash2 = default
                 , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each bool? decides one backslash: null keeps the current option, true puts in
            // Punctuator.BackSlash, and false makes the option empty. For example,
            // Copy(backSlash2: false) keeps BackSlash1 and Name and drops any trailing backslash,
            // and a null name keeps this node's Name.
            var result = PyEmit.Instance.CreateGlobalStatName(backSlash1.HasValue? (backSlash1.Value? (Option<PyPunctuator>)Punctuator.BackSlash: Option.Empty): BackSlash1
            , name ?? this.Name
            , backSlash2.HasValue? (backSlash2.Value? (Option<PyPunctuator>)Punctuator.BackSlash: Option.Empty): BackSlash2
            );
            // Records the result as a copy of this node, passing along the optional tracker token
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        ///<summary>
        /// Clone node using the given replacer context.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to all three children and builds a new node from the results, so
            // either backslash can change along with the name.
            return PyEmit.Instance.CreateGlobalStatName(ctx.Apply(this.BackSlash1), ctx.Apply(this.Name), ctx.Apply(this.BackSlash2));
        }

        /// <summary>
        /// Concrete implementation for the AST factory.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class Factory508 : Factory<PyGlobalStatName, Builder>
        {
            ///<summary>
            /// Creates error node that represents a syntactic problem
            ///</summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            protected override PyGlobalStatName CreateErrorNode(ref LocationInfo location)
            {
                // Syntactic error nodes carry only a location; all three members stay unassigned.
                return new PyGlobalStatName(ref location);
            }
            
            ///<summary>
            /// Creates error node that represents a semantic problem
            ///</summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            protected override PyGlobalStatName CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Semantic error nodes keep the raw atom text instead of structured members.
                return new PyGlobalStatName(text);
            }
            
            ///<summary>
            /// Creates a new builder instance.
            ///</summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            public override Builder CreateBuilder(PyGlobalStatName node)
            {
                // Builders made here start from the given node, so their BuildImpl takes the Copy
                // path.
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyGlobalStatName>
        {
            public override Int64 Key => PyGlobalStatName.uniqueKey;
            
            protected override void WriteChildren(PyGlobalStatName node, SerializerContext ctx)
            {
                // Writes the leading option, then the name, then the trailing option; CreateObject
                // reads them back in that same sequence.
                node.BackSlash1.Serialize(ctx);
                ctx.Write(node.Name);
                node.BackSlash2.Serialize(ctx);
            }
            
            protected override PyGlobalStatName CreateObject(SerializerContext ctx)
            {
                // The final default selects the int filler constructor, so no null check runs on
                // the name that was read.
                return new PyGlobalStatName(Option<PyPunctuator>.Read(ctx), (PyName)ctx.Read(), Option<PyPunctuator>.Read(ctx)
                , default);
            }
        }

        /// <summary>
        /// Nodes builder.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PyGlobalStatName>
        {
            
            /// <summary>
            /// Null means keep what the origin has; true adds a backslash and false removes it, as
            /// Copy interprets these values.
            /// </summary>
            private bool? backSlash1;
            /// <summary>
            /// With an origin, null means keep the origin's name, because Copy falls back on it.
            /// </summary>
            private PyName name = null;
            private bool? backSlash2;
            
            /// <summary>
            /// Initializes a new instance of the Builder.
            ///</summary>
            public Builder(PyGlobalStatName origin = null): base(origin)
            {
                if (origin != null)
                {
                    // The flag is recorded only when the origin has a leading backslash, and then
                    // it is always true. An absent backslash leaves null, which keeps the empty
                    // option. An unchanged build of a node that has a backslash therefore passes
                    // true, and Copy puts Punctuator.BackSlash in place of the origin's own token.
                    if (origin.BackSlash1.HasValue)
                    {
                        this.backSlash1 = origin.BackSlash1.HasValue;
                    }
                    this.name = origin.Name;
                    // The trailing backslash follows the same rule as the leading one.
                    if (origin.BackSlash2.HasValue)
                    {
                        this.backSlash2 = origin.BackSlash2.HasValue;
                    }
                }
            }
            
            public override int TypeId 
            { 
                get
                {
                    return PyConstants.GlobalStatName;
                }
            }

            public bool? BackSlash1 
            { 
                get
                {
                    return backSlash1;
                }
                set
                {
                    // Setting null again means keep-current for an origin-based build, while true
                    // or false forces the backslash on or off.
                    backSlash1 = value;
                    SetModified();
                }
            }

            public PyName Name 
            { 
                get
                {
                    return name;
                }
                set
                {
                    // Null is refused only for a fresh builder; with an origin, null is allowed
                    // and makes Copy keep the origin's name.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Name value can't be null.");
                    }
                    name = value;
                    SetModified();
                }
            }

            public bool? BackSlash2 
            { 
                get
                {
                    return backSlash2;
                }
                set
                {
                    // Like BackSlash1, null here keeps the origin's trailing backslash when Copy
                    // runs.
                    backSlash2 = value;
                    SetModified();
                }
            }

            protected override PyGlobalStatName BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Passes the three pending values straight to Copy, whose null handling keeps
                    // every untouched member from the origin.
                    return this.Origin.Copy(this.backSlash1, this.name, this.backSlash2, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the nullable flags go to PyEmit.Instance.GlobalStatName
                    // as they are, together with the name and the collected Comments.
                    return PyEmit.Instance.GlobalStatName(this.name, this.backSlash1, this.backSlash2
                 , Comments);
                }
                catch (ArgumentNullException  e)
                {
                    // Throws whatever GetMissingMemberException returns for the caught exception,
                    // in place of the original ArgumentNullException.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
